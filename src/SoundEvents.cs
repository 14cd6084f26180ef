/*
 * Plays clips looked up by name: short ones on one shared AudioSource, and loops each on its own
 * source, kept per name, which StopLoop fades out over a given time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sounds played by event name: once, or in a loop until stopped with a fade.
/// </summary>
public class SoundEvents : MonoBehaviour {
	public static SoundEvents manager;

	public AudioClip[] clips;
	AudioSource oneShotSource;
	Dictionary<string, AudioSource> dicoLoops;

	void Awake () {
		manager = this;
		oneShotSource = gameObject.AddComponent<AudioSource>();
		dicoLoops = new Dictionary<string, AudioSource>();
	}

	/// <summary>
	/// The first clip with that name is used; no match gives null.
	/// </summary>
	AudioClip GetClip(string name) {
		foreach (AudioClip clip in clips) {
			if (clip.name == name)
				return clip;
		}
		return null;
	}

	public void Play(string name) {
		oneShotSource.PlayOneShot(GetClip(name));
	}

	public void PlayLoop(string name) {
		AudioSource source;
		// A name's source is made once and reused, so calling PlayLoop again restarts it at full
		// volume.
		if (!dicoLoops.TryGetValue(name, out source)) {
			source = gameObject.AddComponent<AudioSource>();
			source.clip = GetClip(name);
			source.loop = true;
			dicoLoops.Add(name, source);
		}
		source.volume = 1;
		source.Play();
	}

	public void StopLoop(string name, float fade) {
		AudioSource source;
		if (dicoLoops.TryGetValue(name, out source))
			StartCoroutine(FadeOut(source, fade));
	}

	IEnumerator FadeOut(AudioSource source, float fade) {
		// Volume falls linearly with time: with a 2 s fade it stands at 0.5 after 1 s, and a fade
		// of 0 or less stops the sound at once.
		for (float t = 0; t < fade; t += Time.deltaTime) {
			source.volume = 1 - t / fade;
			yield return null;
		}
		source.Stop();
	}
}
