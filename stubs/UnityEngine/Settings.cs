// Plain stand-in of the engine API for running the game's scripts outside the engine: time, screen, application, logging and preferences.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Time {
		internal static double timeD, fixedTimeD, realD, levelLoadTime;
		internal static bool inFixed;
		static float _delta, _unscaledDelta;
		public static float time { get { return inFixed ? (float)fixedTimeD : (float)timeD; } }
		public static float deltaTime { get { return inFixed ? fixedDeltaTime : _delta; } }
		public static float unscaledDeltaTime { get { return _unscaledDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime { get { return (float)fixedTimeD; } }
		public static float timeScale { get; set; } = 1f;
		public static float timeSinceLevelLoad { get { return (float)(timeD - levelLoadTime); } }
		public static float realtimeSinceStartup { get { return (float)realD; } }
		public static int frameCount { get; internal set; }
		internal static void Advance(float frame) {
			frameCount++;
			_unscaledDelta = frame;
			_delta = frame * timeScale;
			timeD += _delta;
			realD += frame;
		}
		internal static void Reset() {
			timeD = fixedTimeD = realD = levelLoadTime = 0; _delta = _unscaledDelta = 0;
			frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; inFixed = false;
		}
	}

	public static class Screen {
		public static int width { get; set; } = 480;
		public static int height { get; set; } = 320;
		public static float dpi { get; set; } = 160f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		internal static void Reset() { width = 480; height = 320; dpi = 160f; orientation = ScreenOrientation.LandscapeLeft; }
	}

	public static class Application {
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
		public static string dataPath { get; set; } = AppContext.BaseDirectory;
		public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "game-persistent");
		public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.LinuxEditor; } }
		public static bool isPlaying { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static int loadedLevel { get { return Engine.sceneOrder.IndexOf(Engine.loadedLevelName); } }
		public static int levelCount { get { return Engine.sceneOrder.Count; } }
		public static void LoadLevel(string name) { Engine.LoadScene(name, false); }
		public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < Engine.sceneOrder.Count ? Engine.sceneOrder[index] : "#" + index); }
		public static void LoadLevelAdditive(string name) { Engine.LoadScene(name, true); }
		public static void OpenURL(string url) { Host.Log("url: " + url); }
		public static void Quit() { Host.Log("quit"); }
		internal static void Reset() { platform = RuntimePlatform.WindowsEditor; dataPath = AppContext.BaseDirectory; targetFrameRate = -1; }
	}


	public static class Debug {
		public static void Log(object message) { Host.Log("log: " + message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Host.Log("warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Host.Log("error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Engine.Report(exception); }
		public static void LogException(Exception exception, Object context) { Engine.Report(exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
	}


}
