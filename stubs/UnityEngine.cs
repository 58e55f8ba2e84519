// Stand-in for the Unity engine: what src/ calls, and Engine, which calls the scripts as Unity would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;

namespace UnityEngine {
	public class Object {
		internal bool kept;
		public static void DontDestroyOnLoad(Object target) {
			target.kept = true;
		}
	}

	public class GameObject : Object {
		public T AddComponent<T>() where T : MonoBehaviour, new() {
			T component = new T { gameObject = this };
			Engine.live.Add(component);
			return component;
		}
		/// <summary>
		/// Throws when the object has no such component, where Unity's GetComponent returns null.
		/// </summary>
		public T GetComponent<T>() where T : MonoBehaviour {
			return Engine.live.OfType<T>().First(c => c.gameObject == this);
		}
	}

	public class MonoBehaviour : Object {
		internal GameObject gameObject;
		/// <summary>
		/// Times the call by real time, where Unity's Invoke follows scaled game time.
		/// </summary>
		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.realtimeSinceStartup + time));
		}
	}

	public static class Engine {
		internal static List<MonoBehaviour> live = new();
		internal static List<(MonoBehaviour target, string method, float time)> invokes = new();
		static HashSet<MonoBehaviour> started = new();
		static void Send(MonoBehaviour target, string method, params object[] args) {
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
		}
		// Start once, then Update, to each live behaviour, then the due Invokes.
		public static void Frame() {
			foreach (MonoBehaviour target in live.ToList()) {
				if (started.Add(target)) {
					Send(target, "Start");
				}
				Send(target, "Update");
			}
			foreach (var due in invokes.Where(i => i.time <= Time.realtimeSinceStartup).ToList()) {
				invokes.Remove(due);
				if (live.Contains(due.target)) {
					Send(due.target, due.method);
				}
			}
		}
		public static void Run(float seconds) {
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end) {
				Frame();
				Thread.Sleep(16);
			}
		}
		public static void Focus(bool focus) {
			foreach (MonoBehaviour target in live.ToList()) {
				Send(target, "OnApplicationFocus", focus);
			}
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static NetworkReachability internetReachability = NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Kept only in memory, whereas Unity's PlayerPrefs persist between runs.
		/// </summary>
		static Dictionary<string, object> prefs = new();
		public static string GetString(string key, string defaultValue) {
			return (string)prefs.GetValueOrDefault(key, defaultValue);
		}
		public static void SetString(string key, string value) {
			prefs[key] = value;
		}
		public static int GetInt(string key, int defaultValue) {
			return (int)prefs.GetValueOrDefault(key, defaultValue);
		}
		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}
	}

	public static class Time {
		static long start = Environment.TickCount64;
		public static float realtimeSinceStartup {
			get { return (Environment.TickCount64 - start) / 1000f; }
		}
	}
}

namespace UnityEngine.UI {
	// Shows its text on the console.
	public class Text : MonoBehaviour {
		private string shown;
		public string text {
			get { return shown; }
			set { Debug.Log(shown = value); }
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// <summary>
		/// Loads at once and returns nothing, while Unity's returns an AsyncOperation and finishes
		/// on a later frame.
		/// </summary>
		public static void LoadSceneAsync(string sceneName) {
			Debug.Log("Scene loaded: " + sceneName);
			Engine.live.RemoveAll(b => !b.gameObject.kept);
		}
	}
}
