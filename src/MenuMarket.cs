/*
 * Market popup. Awake indexes the items by inApp id, Start gives each ProxyButton child the item
 * at the same index and shows the first item's description, and each item hit swaps the
 * description clone held under itemDescriptionsEmptyGO. The credits button hands off to
 * Menu.BuyCreditsHasBeenHit.
 */
using System.Collections.Generic;

using UnityEngine;

public class MenuMarket : AnimatedPopup {
  [System.Serializable]
  public class InAppItemButton {
    public string inApp;
    public GameObject descriptionPrefab;
  }
  
  public List<InAppItemButton> listInAppItems;
  Dictionary<string, InAppItemButton> dicoInAppItems;
  InAppItemButton currInAppItemButton;
  
  public static MenuMarket manager = null;
  
  public Transform halo;
  public float haloOffsetY;
  public GameObject itemDescriptionsEmptyGO;
  [HideInInspector]
  public GameObject itemDescriptionsGO;
  public GameObject backButton;
  
  public override void Awake () {
    base.Awake();
    manager = this;
    dicoInAppItems = new Dictionary<string, InAppItemButton>();
    foreach (InAppItemButton inAppItemButton in listInAppItems)
      dicoInAppItems.Add(inAppItemButton.inApp, inAppItemButton);
  }
  
  public void SetCredits() {
  }
  
  void Start () {
    ProxyButton[] proxyButtons = GetComponentsInChildren<ProxyButton>();
    for (int i = 0; i < proxyButtons.Length; i++)
      proxyButtons[i].parameter = listInAppItems[i];
    // Needs at least one item in the list.
    InAppItemButtonHasBeenHit(listInAppItems[0]);
  }
  
  void Update () {
  }
  
  void BackButtonHasBeenHit() {
    Destroy(gameObject);
  }
  
  void CreditsButtonHasBeenHit() {
    Menu.manager.BuyCreditsHasBeenHit();
  }
  
  void ResetInAppItemInformations(InAppItemButton inAppItemButton) {
    // Only one description exists at a time; the old one is destroyed before the new one is made.
    if (itemDescriptionsGO != null)
      Destroy(itemDescriptionsGO);
    itemDescriptionsGO = Instantiate(inAppItemButton.descriptionPrefab) as GameObject;
    itemDescriptionsGO.transform.parent = itemDescriptionsEmptyGO.transform;
  }
  
  void InAppItemButtonHasBeenHit(InAppItemButton inAppItemButton) {
    currInAppItemButton = inAppItemButton;
    ResetInAppItemInformations(inAppItemButton);
  }
}
