/*
 * Help popup paging through helpGOPrefabs: Start shows page 0, Left and Right move one page
 * clamped to the ends, and each change destroys the old panel and parents the new one under the
 * popup.
 */
using UnityEngine;

public class MenuHelp : AnimatedPopup {
  public static MenuHelp manager = null;
  
  public GameObject[] helpGOPrefabs;
  int index;
  GameObject helpGO;
  
  public override void Awake () {
  }
  
  void LeftButtonHasBeenHit() {
    InstantiateHelpPanel(Mathf.Max(index - 1, 0));
  }
  
  void RightButtonHasBeenHit() {
    InstantiateHelpPanel(Mathf.Min(index + 1, helpGOPrefabs.Length - 1));
  }
  
  void InstantiateHelpPanel(int index) {
    if (helpGO != null)
      Destroy(helpGO);
    this.index = index;
    helpGO = Instantiate(helpGOPrefabs[index]) as GameObject;
    helpGO.transform.parent = transform;
  }
  
  void Start () {
    InstantiateHelpPanel(0);
  }
  
  void BackButtonHasBeenHit() {
    Destroy(gameObject);
  }
}
