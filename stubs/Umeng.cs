// Stand-in for Umeng analytics: nothing is sent.
namespace Umeng {
	public static class Analytics {
		public static void StartWithAppKeyAndChannelId(string appKey, string channelId) {
			UnityEngine.Debug.Log("Analytics started: " + appKey + ", " + channelId);
		}
	}
}
