/*
 * Main menu controller reached through the static manager. Each button handler with a body opens
 * its popup from a prefab and keeps the clone in a field, so another press does nothing while that
 * popup exists. The popups call back into GameModeHasBeenChosen, SingleEventHasBeenChosen,
 * HelpHasBeenHit and BuyCreditsHasBeenHit, and sessions are started through GameManager.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
  public static Menu manager = null;
  
  public Transform transfPosWorldChallenge;
  public string buttonWorldChallengeFrenchPrefabName;
  public string buttonWorldChallengeEnglishPrefabName;
  
  public GameObject menuGameModesGOPrefab;
  GameObject menuGameModesGO;
  public GameObject menuSingleEventGOPrefab;
  GameObject menuSingleEventGO;
  public GameObject menuOptionsGOPrefab;
  GameObject menuOptionsGO;
  public GameObject menuHelpGOPrefab;
  GameObject menuHelpGO;
  public GameObject menuMarketGOPrefab;
  GameObject menuMarketGO;
  public GameObject menuStatsGOPrefab;
  GameObject menuStatsGO;
  public GameObject menuChooseCountryGOPrefab;
  GameObject menuChooseCountryGO;
  public GameObject menuBuyCreditsIPHONEHORIZ_GOPrefab;
  public GameObject menuBuyCreditsANDROIDHORIZ_GOPrefab;
  GameObject menuBuyCreditsGO;
  
  void Awake () {
    manager = this;
  }
  
  void InstantiateWorldChallengeButton() {
  }
  
  void Start () {
  }
  
  void Update () {
  }
  
  void PlayButtonHasBeenHit() {
    // A destroyed popup compares equal to null, so the menu can be opened again once it is closed.
    if (menuGameModesGO == null)
      menuGameModesGO = Instantiate(menuGameModesGOPrefab) as GameObject;
  }
  
  void OptionsButtonHasBeenHit() {
    if (menuOptionsGO == null)
      menuOptionsGO = Instantiate(menuOptionsGOPrefab) as GameObject;
  }
  
  void MarketButtonHasBeenHit() {
    if (menuMarketGO == null)
      menuMarketGO = Instantiate(menuMarketGOPrefab) as GameObject;
  }
  
  void StatsButtonHasBeenHit() {
    if (menuStatsGO == null)
      menuStatsGO = Instantiate(menuStatsGOPrefab) as GameObject;
  }
  
  void MoreGamesButtonHasBeenHit() {
  }
  
  void WorldChallengeButtonHasBeenHit() {
  }
  
  public void SingleEventHasBeenChosen(AthleticEventsSetup.EventSetup eventSetup) {
    // Starts at the level after the highest one reached, capped at the number of objectives:
    // reached 2 of 5 gives 3, reached 5 of 5 gives 5.
    GameManager.manager.StartSingleEventSession(eventSetup, Mathf.Min(eventSetup.levelReached + 1, eventSetup.listObjectiveSetups.Count));
  }
  
  public void GameModeHasBeenChosen(GameModesManager.GAME_MODES gameMode) {
    // Single event opens its menu once, challenge starts a session straight away, and other modes
    // do nothing.
    if (gameMode == GameModesManager.GAME_MODES.singleEvent && menuSingleEventGO == null)
      menuSingleEventGO = Instantiate(menuSingleEventGOPrefab) as GameObject;
    else if (gameMode == GameModesManager.GAME_MODES.challenge)
      GameManager.manager.StartChallengeSession();
  }
  
  public void ChooseCountryHasBeenHit() {
  }
  
  public void HelpHasBeenHit() {
    if (menuHelpGO == null)
      menuHelpGO = Instantiate(menuHelpGOPrefab) as GameObject;
  }
  
  public void BuyCreditsHasBeenHit() {
    // Android gets its own horizontal prefab; every other platform gets the iPhone one.
    if (menuBuyCreditsGO == null)
      menuBuyCreditsGO = Instantiate(Application.platform == RuntimePlatform.Android ? menuBuyCreditsANDROIDHORIZ_GOPrefab : menuBuyCreditsIPHONEHORIZ_GOPrefab) as GameObject;
  }
  
  public void StopMusic() {
  }
  
  public void PlayMusic() {
  }
  
  public void ResetMusic() {
  }
  
  /// <summary>
  /// The country, link, music and swing-effect methods, Start and Update have empty bodies.
  /// </summary>
  public void AddScaleSwingEffectToTarget(Transform target, float pauseDuration, float swingDuration, float scaleCoef) {
  }
  
  public void RemoveScaleSwingEffectFromTarget(Transform target) {
  }
}
