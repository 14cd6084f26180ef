/*
 * Loads the game's media in two stages and registers the loaded prefabs with MediaManager. Start
 * requests an XML config from urlMediaRequest with event numbers substituted into the parameters;
 * Update waits in fetchConfig until that request finishes, falls back to the embedded default
 * config on error when useDefault is set, then starts fetching each listed bundle. Each bundle
 * comes from the app's raw assets, a packed asset path or the server, depending on platform.
 * debugStr carries progress text, shown on device in Label_DebugInfo.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using System.Xml;
using DALTELIX_Private;

public class MediaAssetBundleManagement : MonoBehaviour {
  /// <summary>
  /// fetchConfig lasts until the config request completes, fetchMediaFiles while bundles load, and
  /// over once the loop has finished.
  /// </summary>
  enum STEP {
    fetchConfig,
    fetchMediaFiles,
    over,
  };
  
  STEP step = STEP.fetchConfig;  
  
  public static MediaAssetBundleManagement manager = null;
  
  public string mediaConfigBaseName;
  
  public string urlMediaRequest;
  /// <summary>
  /// Appended to urlMediaRequest after %StackNumber, %EventNumber, %SubEventNumber and %LevelIndex
  /// are replaced with the event setup values.
  /// </summary>
  public string formatStringParametersMediaRequest;
  
  public float timeOutFetchMediaConfig;
  XmlDocument xmlDocMediaConfig = null;
  
  /// <summary>
  /// The embedded XML is used only when no server config exists and useDefault is true.
  /// </summary>
  public TextAsset defaultMediaConfigFile;
  public bool useDefault;
  
  /// <summary>
  /// Holds first the config request and then each bundle request; Update watches it only during
  /// fetchConfig.
  /// </summary>
  WWW wwwMediaFile;
  string currMediaFile;
  int nMediaFilesToFetch; 
  int indexCurrMediaFile;
  
  string debugStr;
  public GUIStyle debugGUIStyle;
  
  void Awake () {
    manager = this;
        
    debugStr = "MediaAssetBundleManagement.Awake";
  }
  
  void Finalize() {
    Debug.Log("---------- Finalize");
  }
  
  void AbortFetchMediaInfo() {
    // When a bundle fails later the config already exists, so this branch only records a message.
    if (xmlDocMediaConfig == null && useDefault) {  // use default hardcoded structures / values / objects / dapendancies
      xmlDocMediaConfig = new XmlDocument();
      // No external DTDs or entities are resolved while the XML loads.
      xmlDocMediaConfig.XmlResolver = null;
      
      xmlDocMediaConfig.LoadXml(defaultMediaConfigFile.text);
      
      debugStr = "Use default media XML file : " + xmlDocMediaConfig.InnerText;
    } else {
      // Without a config Update keeps returning before the bundle stage, so loading stops here.
      debugStr = "xmlDocMediaConfig = " + xmlDocMediaConfig + " ; and !useDefault -> so we stay for ever on the default loading screen...";
    }    
  }
  
  IEnumerator FetchMediaInfo_async() {
    // file does not exist in cache: load from server
    // and request media config file from server 
    string request = urlMediaRequest;
    string parameters = formatStringParametersMediaRequest;
    // Each placeholder is replaced wherever it appears; a template without it is left as it is.
    parameters = parameters.Replace("%StackNumber", AthleticEventsSetup.STACK_NUMBER.ToString());    
    parameters = parameters.Replace("%EventNumber", AthleticEventsSetup.EVENT_NUMBER.ToString());      
    parameters = parameters.Replace("%SubEventNumber", AthleticEventsSetup.SUB_EVENT_NUMBER.ToString());  
    parameters = parameters.Replace("%LevelIndex", AthleticEventsSetup.LEVEL_INDEX.ToString());  
    request += parameters;
    debugStr = request;
    
    // request XML
    WWW www = new WWW(request); 
    // The yield resumes once the request is done, so Update is handed only a finished request.
    yield return www;
    wwwMediaFile = www;
    // On error no XML is parsed; Update sees the same error and takes the fallback.
    if (www.error != null) {
      debugStr = request + " : Media config file not found on server...";
      yield break;
    }
    debugStr = request + " : Media config file found on server.";
    
    debugStr = "www.text = " + www.text;
    xmlDocMediaConfig = new XmlDocument();
    xmlDocMediaConfig.XmlResolver = null;
    xmlDocMediaConfig.LoadXml(www.text);   
    // check media structure is valid xml (and if not =error message from server) to set error indicator 
    // to false
    XmlNodeList xmlNodeListConfigError = xmlDocMediaConfig.SelectNodes("/config/error");
    // Error nodes in the reply are only written into debugStr; the document still goes on to the
    // bundle stage.
    if (xmlNodeListConfigError.Count != 0) {
      debugStr = "xmlNodeListConfigError.Count = " + xmlNodeListConfigError.Count + " ;  ";      
      foreach (XmlNode xmlNodeConfigError in xmlNodeListConfigError) {
        debugStr += " TYPE = " + xmlNodeConfigError.SelectSingleNode("type").InnerText;
        debugStr += " FIELD = " + xmlNodeConfigError.SelectSingleNode("field").InnerText;
        debugStr += " MESSAGE = " + xmlNodeConfigError.SelectSingleNode("message").InnerText;
      }      
    }
  }
  
  IEnumerator FetchMediaContents_async() {  
    // fetch medias from server access point... ( so we should get from online AssetBundle, and not from FileAccess URI)
    
    indexCurrMediaFile = 0;
    
    // Expects config/medias/media nodes, each with name and dependancies children.
    XmlNodeList xmlNodeListMedia = xmlDocMediaConfig.SelectSingleNode("config/medias").SelectNodes("media");    
    nMediaFilesToFetch = xmlNodeListMedia.Count;
    Debug.Log("xmlNodeListMedia.Count = " + xmlNodeListMedia.Count);
    foreach (XmlNode xmlNodeMedia in xmlNodeListMedia) {
      AssetBundle assetBundle;
      
      debugStr = "currMediaFile = assets/" + mediaConfigBaseName + xmlNodeMedia.SelectSingleNode("name").InnerText;
      
      // iPhone
      if (Application.platform == RuntimePlatform.IPhonePlayer) {  
        // Both branches ask for version 1 of the bundle, and the cache check uses
        // mediaConfigBaseName as its key.
        if (Caching.IsVersionCached(mediaConfigBaseName, 1)) { // cached file
          wwwMediaFile = WWW.LoadFromCacheOrDownload("file://" + Application.dataPath + "/Raw/" + ("Iphone").Replace(".", string.Empty) + "_" + mediaConfigBaseName, 1);
        } else {  // not cached file
          wwwMediaFile = WWW.LoadFromCacheOrDownload("assets/" + mediaConfigBaseName + xmlNodeMedia.SelectSingleNode("name").InnerText, 1);
        }        
      } else 
      // Android
      if (Application.platform == RuntimePlatform.Android) {
        if (Caching.IsVersionCached(mediaConfigBaseName, 1)) { // cached file
          wwwMediaFile = WWW.LoadFromCacheOrDownload("jar:file://" + Application.dataPath + "/assets/" + ("Android").Replace(".", string.Empty) + "_" + mediaConfigBaseName + "!/assets/" + mediaConfigBaseName, 1);
        } else {  // not cached file
          wwwMediaFile = WWW.LoadFromCacheOrDownload("assets/" + mediaConfigBaseName + xmlNodeMedia.SelectSingleNode("name").InnerText, 1);
        }
      } else {
        // Platforms other than iPhone and Android load the bundle from the media server.
        wwwMediaFile = WWW.LoadFromCacheOrDownload(urlMediaRequest + mediaConfigBaseName + xmlNodeMedia.SelectSingleNode("name").InnerText, 1);
      } 
      
      Debug.Log("wwwMediaFile.assetBundle = " + wwwMediaFile.assetBundle);
      yield return wwwMediaFile;

      // An unfinished request skips this media without counting it.
      if (wwwMediaFile.progress < 1.0f) {
        continue;
      }
      // One failed bundle stops the whole loop; step stays fetchMediaFiles and never reaches over.
      if (wwwMediaFile.error != null) {
        debugStr = "ERROR for " + xmlNodeMedia.SelectSingleNode("name").InnerText + " : " + wwwMediaFile.error;
        
        AbortFetchMediaInfo();
        
        yield break;
      }
      debugStr = wwwMediaFile.text;
      assetBundle = wwwMediaFile.assetBundle;
      
      debugStr = " ; dataPath = " + Application.dataPath;
        
      
      debugStr = "------ wwwMediaFile.assetBundle.name = " + assetBundle.name; 
      // Each 0.05 s wait gives Update at least one frame to show the current debugStr.
      yield return new WaitForSeconds(0.05f);

      // set medias sounds into the Sound Singleton
      string[] listAssetNames = assetBundle.GetAllAssetNames();      
      
      debugStr = " ; listAssetNames.Lenght [for the current media package] = " + listAssetNames.Length; 
      yield return new WaitForSeconds(0.05f);        
      
      debugStr = " ------ currentMedia = " + wwwMediaFile.assetBundle.name.Replace("DEBUG_","");
      yield return new WaitForSeconds(0.05f); 
      
      GameObject asset = null;            
      foreach (string assetName in listAssetNames) {        
        debugStr = " ; assetName = " + assetName;
        // Only .prefab assets are loaded; other assets are named in debugStr and skipped.
        if (assetName.EndsWith(".prefab")) {
          asset = (GameObject)assetBundle.Load(assetName);
          foreach (XmlNode xmlNodeMediaDependancy in xmlNodeMedia.SelectSingleNode("dependancies").SelectNodes("dependancy")) {
            // A prefab is registered under its own name only when a dependency's value, spaces
            // removed, is the text currentMedia.assetBundle.name and its type is same_name_for.
            // Several matches add it several times, and duplicate names make
            // MediaManager.MediaManagerIsReady throw on Dictionary.Add.
            if (xmlNodeMediaDependancy.SelectSingleNode("value").InnerText.Replace(" ", "") == "currentMedia.assetBundle.name") {
              if (xmlNodeMediaDependancy.SelectSingleNode("type").InnerText == "same_name_for") {                 
                MediaManager.manager.listMedias.Add(new MediaManager.MEDIA());
                MediaManager.manager.listMedias[MediaManager.manager.listMedias.Count-1].name = asset.name;
                MediaManager.manager.listMedias[MediaManager.manager.listMedias.Count-1].prefab = asset;
              }
            }
          }          
          debugStr = " ; prefab loaded = " + asset.name;
        } else {
          debugStr = " ; prefab NOT loaded = " + assetName;
        }        
      }
      
      indexCurrMediaFile++;
      // Integer percentage: 3 of 4 gives 75 and waits, while the last media reaches 100 and skips
      // the wait. With no media nodes the loop never runs, so the division is never reached.
      if (indexCurrMediaFile*100/nMediaFilesToFetch >= 100) {
        continue;
      }     
      yield return new WaitForSeconds(0.05f);   
    }            
    
    Debug.Log("----- media fetch = OVER -----");
    // over is set only after every media was visited without an error.
    step = STEP.over;
  } 
  
  void Start () {
    StartCoroutine(FetchMediaInfo_async()); 
  }
  
  void Update() {
    // iPhone
    if (Application.platform == RuntimePlatform.IPhonePlayer) {
      ((GUIText)GameObject.Find("Label_DebugInfo").GetComponent("GUIText")).text = debugStr;
    } else 
    // Android
    if (Application.platform == RuntimePlatform.Android) {
      ((GUIText)GameObject.Find("Label_DebugInfo").GetComponent("GUIText")).text = debugStr;
    }
    
    // Proceeds once the config request exists and has finished; the step then changes, so the
    // bundle coroutine starts only once.
    if (step == STEP.fetchConfig) {  
      if (wwwMediaFile == null) {
        return;        
      }
      if (wwwMediaFile.progress < 1.0f) {
        return;
      }
      if (wwwMediaFile.error != null) {
        Debug.LogError(wwwMediaFile.error);
        AbortFetchMediaInfo();
        // Stays in fetchConfig and retries the fallback each frame while no config exists.
        if (xmlDocMediaConfig == null) return;
      }          
      Debug.Log("FetchMedia_async step = " + STEP.fetchConfig);
      step = STEP.fetchMediaFiles;
      StartCoroutine(FetchMediaContents_async());      
    }
  }
}
