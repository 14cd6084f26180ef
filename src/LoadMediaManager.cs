/*
 * On its first Update it tells the media manager and then the athletic event that media is ready,
 * then disables itself so this happens once.
 */
using UnityEngine;

public class LoadMediaManager : MonoBehaviour {
  void Start () {
    MediaAssetBundleManagement.manager = new MediaAssetBundleManagement();
  }
  
  void Update () {
    if (MediaManager.manager != null) {
      MediaManager.manager.MediaManagerIsReady();
    }
    
    if (AthleticEvent.manager != null) {
      AthleticEvent.manager.MediaManagerIsReady();
    }  
    
    enabled = false;
  }

}
