using UnityEngine;

/// <summary>
/// Main menu: it holds the prefabs for each sub-menu and the instances it creates from them.
/// </summary>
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
  /// <summary>
  /// Separate buy-credits prefabs for iPhone and Android.
  /// </summary>
  public GameObject menuBuyCreditsIPHONEHORIZ_GOPrefab;
  public GameObject menuBuyCreditsANDROIDHORIZ_GOPrefab;
  GameObject menuBuyCreditsGO;
  
  void Awake () {
  }
  
  void InstantiateWorldChallengeButton() {
  }
  
  void Start () {
  }
  
  void Update () {
  }
  
  void PlayButtonHasBeenHit() {
  }
  
  void OptionsButtonHasBeenHit() {
  }
  
  void MarketButtonHasBeenHit() {
  }
  
  void StatsButtonHasBeenHit() {
  }
  
  void MoreGamesButtonHasBeenHit() {
  }
  
  void WorldChallengeButtonHasBeenHit() {
  }
  
  public void SingleEventHasBeenChosen(AthleticEventsSetup.EventSetup eventSetup) {
  }
  
  public void GameModeHasBeenChosen(GameModesManager.GAME_MODES gameMode) {
  }
  
  public void ChooseCountryHasBeenHit() {
  }
  
  public void HelpHasBeenHit() {
  }
  
  public void BuyCreditsHasBeenHit() {
  }
  
  public void StopMusic() {
  }
  
  public void PlayMusic() {
  }
  
  public void ResetMusic() {
  }
  
  /// <summary>
  /// The methods of this class have empty bodies.
  /// </summary>
  public void AddScaleSwingEffectToTarget(Transform target, float pauseDuration, float swingDuration, float scaleCoef) {
  }
  
  public void RemoveScaleSwingEffectFromTarget(Transform target) {
  }
}
