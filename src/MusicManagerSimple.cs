using UnityEngine;

/// <summary>
/// Plays the music and jingles on its AudioSource.
/// </summary>
public class MusicManagerSimple : MonoBehaviour {
	public static MusicManagerSimple manager;
	AudioSource audioSource;

	void Awake() {
		manager = this;
		audioSource = gameObject.AddComponent<AudioSource>();
	}

	public bool IsPlaying() {
		return audioSource.isPlaying;
	}
}
