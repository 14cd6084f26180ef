using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Store popup; in-app items are keyed by their inApp string.
/// </summary>
public class MenuMarket : AnimatedPopup {
  [System.Serializable]
  public class InAppItemButton {
    public string inApp;
    public GameObject descriptionPrefab;
  }
  
  public List<InAppItemButton> listInApppItems;
  /// <summary>
  /// Each inApp id is a dictionary key, so it can appear only once in the list.
  /// </summary>
  Dictionary<string, InAppItemButton> dicoInApppItems;
  InAppItemButton currInAppItemButton;
  
  public static MenuMarket manager = null;
  
  public Transform halo;
  public float haloOffsetY;
  public GameObject itemDescriptionsEmptyGO;
  /// <summary>
  /// Hidden in the Inspector but left public.
  /// </summary>
  [HideInInspector]
  public GameObject itemDescriptionsGO;
  public GameObject backButton;
  
  public override void Awake () {
  }
  
  public void SetCredits() {
  }
  
  void Start () {
  }
  
  void Update () {
  }
  
  void BackButtonHasBeenHit() {
  }
  
  void CreditsButtonHasBeenHit() {
  }
  
  void ResetInAppItemInformations(InAppItemButton inAppItemButton) {
  }
  
  void InAppItemButtonHasBeenHit(InAppItemButton inAppItemButton) {
  }
}
