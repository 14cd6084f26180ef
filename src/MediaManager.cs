using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Maps media names to prefabs and audio clips.
/// </summary>
public class MediaManager : MonoBehaviour {
  public static MediaManager manager = null;

  #region class MEDIA
  [System.Serializable]
  public class MEDIA {
    public string name;
    public GameObject prefab;
  }
  #endregion
  
  public List<MEDIA> listMedias;
  Dictionary<string, MEDIA> dicoMedias;
  
  #region class MEDIA_AUDIO
  [System.Serializable]
  public class MEDIA_AUDIO {
    public string name;
    public AudioClip clip;
  }
  #endregion
  
  public List<MEDIA_AUDIO> listMediasAudio;
  Dictionary<string, MEDIA_AUDIO> dicoMediasAudio;
  
  void Awake () {
    manager = this;
  }
  
  /// <summary>
  /// Must be called before any lookup by name. A duplicate or null name makes Dictionary.Add throw.
  /// </summary>
  public void MediaManagerIsReady() {
    // instantiate dictionnary use in order to get object by their name
    dicoMedias = new Dictionary<string, MEDIA>();
    foreach (MEDIA media in listMedias) {
      dicoMedias.Add(media.name, media);
    }   
    
    // instantiate dictionnary use in order to get audio clip by their name
    dicoMediasAudio = new Dictionary<string, MEDIA_AUDIO>();
    foreach (MEDIA_AUDIO media in listMediasAudio) {
      dicoMediasAudio.Add(media.name, media);
    }       
  }
	
  /// <summary>
  /// The prefab of that name; the dictionaries exist once MediaManagerIsReady has run.
  /// </summary>
  public GameObject GetMedia(string name) {
    return dicoMedias[name].prefab;
  }
	
  void Start () {
  }
  
	
}
