using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Looks up prefabs and audio clips by name. Each list fills a dictionary for lookup.
/// </summary>
public class GlobalMediaManager : MonoBehaviour {
	public static GlobalMediaManager manager;
	public List<MEDIA> listMedias;
	private Dictionary<string, MEDIA> dicoMedias;
	public List<MEDIA_AUDIO> listMediasAudio;
	private Dictionary<string, MEDIA_AUDIO> dicoMediasAudio;

	void Awake () {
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
