// Plain stand-in of the engine API for running the game's scripts outside the engine: time, screen, application, logging and preferences.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		internal static double timeD, fixedTimeD, realD, levelLoadTime;
		internal static bool inFixed;
		static float _delta;
		public static float time { get { return inFixed ? (float)fixedTimeD : (float)timeD; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : _delta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return (float)fixedTimeD; } }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get { return (float)(timeD - levelLoadTime); } }
		public static float realtimeSinceStartup { get { return (float)realD; } }
		public static int frameCount { get; internal set; }
		internal static void Advance(float frame) {
			frameCount++;
			_delta = frame * timeScale;
			timeD += _delta;
			realD += frame;
		}
		internal static void Reset() {
			timeD = fixedTimeD = realD = levelLoadTime = 0; _delta = 0;
			frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false;
		}
	}

	public static class Screen {
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 320;
		internal static void Reset() { width = 480; height = 320; }
	}

	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
		public static string dataPath { get; set; } = AppContext.BaseDirectory;
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		internal static void Reset() { platform = RuntimePlatform.WindowsEditor; dataPath = AppContext.BaseDirectory; }
	}

	public static class Debug {
		/// <summary>
		/// Messages go to Host.Log as text with a "log: ", "warning: " or "error: " prefix, not to
		/// Unity's console.
		/// </summary>
		public static void Log(object message) { Host.Log("log: " + message); }
		public static void LogWarning(object message) { Host.Log("warning: " + message); }
		public static void LogError(object message) { Host.Log("error: " + message); }
	}

}
