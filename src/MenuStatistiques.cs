using UnityEngine;

/// <summary>
/// Statistics popup with general, countries, events and world challenge panels.
/// </summary>
public class MenuStatistiques : AnimatedPopup {
  public static MenuStatistiques manager = null;
  
  public GameObject statsGeneralPanelGOPrefab;
  public GameObject statsCountriesPanelGOPrefab;
  public GameObject statsEventsPanelGOPrefab;
  /// <summary>
  /// The panel currently shown.
  /// </summary>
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
  }
  
  void BackButtonHasBeenHit() {
  }
  
  void GeneralButtonHasBeenHit() {
  }
  
  void EventsButtonHasBeenHit() {
  }
  
  void CountriesButtonHasBeenHit() {
  }
  
  void WorldChallengeButtonHasBeenHit() {
  }
}
