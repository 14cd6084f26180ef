using UnityEngine;

/// <summary>
/// Pause menu with four buy-credits prefabs, one for each platform and orientation.
/// </summary>
public class MenuPause : MonoBehaviour {
  public static MenuPause manager = null;
  
  public UIStateToggleBtn musicToggleButton;
  public UIStateToggleBtn soundToggleButton;
  public GameObject menuBuyCreditsIPHONEHORIZ_GOPrefab;
  public GameObject menuBuyCreditsANDROIDHORIZ_GOPrefab;
  public GameObject menuBuyCreditsIPHONEVERT_GOPrefab;
  public GameObject menuBuyCreditsANDROIDVERT_GOPrefab;
  GameObject menuBuyCreditsGO;
  /// <summary>
  /// canDisplayHomeButton controls whether the home button may be shown.
  /// </summary>
  public bool canDisplayHomeButton;
  public GameObject homeButtonGO;
  public bool openInAppStoreAtStart;
  
  void Awake () {
  }
  
  void ResetSoundsMusicInfo() {
  }
  
  public void SetCredits() {
  }
  
  void Start () {
  }
  
  void BackButtonHasBeenHit() {
  }
  
  void HomeButtonHasBeenHit() {
  }
  
  void SoundButtonHasBeenHit() {
  }
  
  void MusicButtonHasBeenHit() {
  }
  
  void CreditsButtonHasBeenHit() {
  }
}
