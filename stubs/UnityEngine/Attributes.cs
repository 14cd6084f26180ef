// Plain stand-in of the engine API for running the game's scripts outside the engine: inspector and script attributes (markers only).
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
