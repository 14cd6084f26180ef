/*
 * Keeps named prefabs and audio clips set in the inspector. Awake indexes both lists by name, so
 * lookups such as GetPrefab are dictionary hits.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalMediaManager : MonoBehaviour {
	public static GlobalMediaManager manager;
	public List<MEDIA> listMedias;
	private Dictionary<string, MEDIA> dicoMedias;
	public List<MEDIA_AUDIO> listMediasAudio;
	private Dictionary<string, MEDIA_AUDIO> dicoMediasAudio;

	void Awake () {
		manager = this;
		dicoMedias = new Dictionary<string, MEDIA>();
		foreach (MEDIA media in listMedias)
			dicoMedias.Add(media.name, media);
		dicoMediasAudio = new Dictionary<string, MEDIA_AUDIO>();
		foreach (MEDIA_AUDIO media in listMediasAudio)
			dicoMediasAudio.Add(media.name, media);
	}

	/// <summary>
	/// The prefab of that name, or null while there is none.
	/// </summary>
	public GameObject GetPrefab(string name) {
		MEDIA media;
		if (!dicoMedias.TryGetValue(name, out media))
			return null;
		return media.prefab;
	}

	[System.Serializable]
	public class MEDIA {
		public string name;
		public GameObject prefab;
	}

	[System.Serializable]
	public class MEDIA_AUDIO {
		public string name;
		public AudioClip clip;
	}
}
