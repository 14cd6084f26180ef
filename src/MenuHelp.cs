using UnityEngine;

/// <summary>
/// Help popup that pages through helpGOPrefabs using the left and right buttons.
/// </summary>
public class MenuHelp : AnimatedPopup {
  public static MenuHelp manager = null;
  
  public GameObject[] helpGOPrefabs;
  /// <summary>
  /// The current page index into helpGOPrefabs.
  /// </summary>
  int index;
  GameObject helpGO;
  
  public override void Awake () {
  }
  
  void LeftButtonHasBeenHit() {
  }
  
  void RightButtonHasBeenHit() {
  }
  
  void InstantiateHelpPanel(int index) {
  }
  
  void Start () {
  }
  
  void BackButtonHasBeenHit() {
  }
}
