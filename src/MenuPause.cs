/*
 * Pause popup. Start shows the home button only when canDisplayHomeButton is set and can open the
 * credit store straight away; the credits button picks the store prefab by platform and screen
 * orientation and opens only one store at a time.
 */
using UnityEngine;

public class MenuPause : MonoBehaviour {
  public static MenuPause manager = null;
  
  public UIStateToggleBtn musicToggleButton;
  public UIStateToggleBtn soundToggleButton;
  public GameObject menuBuyCreditsIPHONEHORIZ_GOPrefab;
  public GameObject menuBuyCreditsANDROIDHORIZ_GOPrefab;
  public GameObject menuBuyCreditsIPHONEVERT_GOPrefab;
  public GameObject menuBuyCreditsANDROIDVERT_GOPrefab;
  GameObject menuBuyCreditsGO;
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
    homeButtonGO.SetActive(canDisplayHomeButton);
    if (openInAppStoreAtStart)
      CreditsButtonHasBeenHit();
  }
  
  void BackButtonHasBeenHit() {
    Destroy(gameObject);
  }
  
  void HomeButtonHasBeenHit() {
  }
  
  void SoundButtonHasBeenHit() {
  }
  
  void MusicButtonHasBeenHit() {
  }
  
  void CreditsButtonHasBeenHit() {
    // A store still open blocks a second one; once it is destroyed the field compares equal to
    // null again.
    if (menuBuyCreditsGO != null)
      return;
    bool android = Application.platform == RuntimePlatform.Android;
    // A screen wider than tall picks the horizontal prefab and any other, square included, the
    // vertical one; Android versus any other platform picks the family.
    if (Screen.width > Screen.height)
      menuBuyCreditsGO = Instantiate(android ? menuBuyCreditsANDROIDHORIZ_GOPrefab : menuBuyCreditsIPHONEHORIZ_GOPrefab) as GameObject;
    else
      menuBuyCreditsGO = Instantiate(android ? menuBuyCreditsANDROIDVERT_GOPrefab : menuBuyCreditsIPHONEVERT_GOPrefab) as GameObject;
  }
}
