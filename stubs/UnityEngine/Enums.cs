// Plain stand-in of the engine API for running the game's scripts outside the engine: enumerations.
namespace UnityEngine {
	/// <summary>
	/// Holds only a few of Unity's key codes, each with the same number Unity gives it.
	/// </summary>
	public enum KeyCode { Space = 32, A = 97, D = 100, W = 119, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323, Mouse6 = 329 }
	public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}
