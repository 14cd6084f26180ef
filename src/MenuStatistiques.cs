/*
 * Statistics popup with general, countries and events panels. Start shows the general panel, and
 * each tab button swaps in its own panel and moves the halo onto that button. Only one panel
 * exists at a time, parented to the popup.
 */
using UnityEngine;

public class MenuStatistiques : AnimatedPopup {
  public static MenuStatistiques manager = null;
  
  public GameObject statsGeneralPanelGOPrefab;
  public GameObject statsCountriesPanelGOPrefab;
  public GameObject statsEventsPanelGOPrefab;
  [HideInInspector]
  public GameObject statsPanelGO;
  public Transform buttonGeneral;
  public Transform buttonCountries;
  public Transform buttonEvents;
  public Transform buttonWorldChallenge;
  public Transform halo;
  public GameObject backButton;
  
  void Update () {
  }
  
  public override void Awake () {
  }
  
  void Start () {
    // Without this no panel is shown until a tab is pressed.
    GeneralButtonHasBeenHit();
  }
  
  void BackButtonHasBeenHit() {
    Destroy(gameObject);
  }
  
  /// <summary>
  /// Replaces the panel shown by one made from panelPrefab, and moves the halo onto its button.
  /// </summary>
  void ShowPanel(GameObject panelPrefab, Transform button) {
    if (statsPanelGO != null)
      Destroy(statsPanelGO);
    statsPanelGO = Instantiate(panelPrefab) as GameObject;
    statsPanelGO.transform.parent = transform;
    // The halo takes the button's world position, wherever the button sits.
    halo.position = button.position;
  }
  
  void GeneralButtonHasBeenHit() {
    ShowPanel(statsGeneralPanelGOPrefab, buttonGeneral);
  }
  
  void EventsButtonHasBeenHit() {
    ShowPanel(statsEventsPanelGOPrefab, buttonEvents);
  }
  
  void CountriesButtonHasBeenHit() {
    ShowPanel(statsCountriesPanelGOPrefab, buttonCountries);
  }
  
  void WorldChallengeButtonHasBeenHit() {
  }
}
