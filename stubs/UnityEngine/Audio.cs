// Plain stand-in of the engine API for running the game's scripts outside the engine: sounds are written to the host log ("sound: clip name").

namespace UnityEngine {
	public class AudioClip : Object {
		/// <summary>A clip the host names, with a length in seconds (0: unknown).</summary>
		public AudioClip(string name, float length = 0f) { this.name = name; this.length = length; }
		public float length { get; set; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		double playStart = -1;
		bool playing;
		/// <summary>True from Play for the clip's length, or while looping; false for clips without a length.</summary>
		public bool isPlaying {
			get {
				if (!playing || clip == null) return false;
				if (loop) return true;
				return clip.length > 0f && Time.realtimeSinceStartup - playStart < clip.length;
			}
		}
		public void Play() {
			if (clip == null) return;
			playing = true; playStart = Time.realtimeSinceStartup;
			Host.Log("sound: " + clip.name);
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Host.Log("sound: " + c.name); }
		public void Stop() { playing = false; }
	}

}
