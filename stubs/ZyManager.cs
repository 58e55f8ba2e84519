// Stand-in for the cross-promotion service: it shows no ads, so only a test sets fromCpLeaveApp.
public static class ZyManager {
	public static bool fromCpLeaveApp;
	public static void InitZYCrossPromotion() {
		UnityEngine.Debug.Log("Cross-promotion started");
	}
	public static bool isFromCpLeaveApp() {
		bool ret = fromCpLeaveApp;
		fromCpLeaveApp = false;
		return ret;
	}
}
