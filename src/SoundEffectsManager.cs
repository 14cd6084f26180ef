/*
 * Holds the game's effect clips and plays each on request through one AudioSource added in Awake,
 * reached through the static manager set by the latest Awake; PlayOneShot lets the sounds overlap.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects once each.
/// </summary>
public class SoundEffectsManager : MonoBehaviour {
	public static SoundEffectsManager manager;
	public AudioClip winLevel;
	public AudioClip looseLevel;
	public AudioClip medal1;
	public AudioClip medal2;
	public AudioClip medal3;
	public AudioClip ballHitsFloor;
	public AudioClip bounceOnRacket;
	public AudioClip jugglingWithBall;
	AudioSource audioSource;

	void Awake() {
		manager = this;
		// Until Awake has run, there is no source to play on.
		audioSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlaySound(AudioClip clip) {
		audioSource.PlayOneShot(clip);
	}

	public void BallHitsFloor() {
		PlaySound(ballHitsFloor);
	}

	public void BounceOnRacket(int score) {
		PlaySound(bounceOnRacket);
	}

	public void JugglingWithBall() {
		PlaySound(jugglingWithBall);
	}
}
