/*
 * Options popup whose Back button destroys it and whose Help button opens the help popup through
 * Menu; its other handlers, Awake and Start have empty bodies.
 */
using UnityEngine;

public class MenuOptions : AnimatedPopup {
  public static MenuOptions manager = null;
  
  public UIStateToggleBtn musicToggleButton;
  public UIStateToggleBtn soundToggleButton;
  public GameObject backButtonGO;
  
  public override void Awake () {
  }
  
  void ResetSoundsMusicInfo() {
  }
  
  void Start () {
  }
  
  void BackButtonHasBeenHit() {
    Destroy(gameObject);
  }
  
  void SoundButtonHasBeenHit() {
  }
  
  void MusicButtonHasBeenHit() {
  }
  
  void CountryButtonHasBeenHit() {
  }
  
  void HelpButtonHasBeenHit() {
    Menu.manager.HelpHasBeenHit();
  }
  
  void AboutButtonHasBeenHit() {
  }
  
  void Update () {
  }
}
