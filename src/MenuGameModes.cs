/*
 * Game mode popup. Awake indexes the configured buttons by mode, Start gives each ProxyButton
 * child the entry at the same index as its parameter, and a hit stores that entry and forwards its
 * mode to Menu.
 */
using System.Collections.Generic;

using UnityEngine;

public class MenuGameModes : AnimatedPopup {
  public static MenuGameModes manager = null;
  
  [System.Serializable]
  public class GameModeButton {
    public GameModesManager.GAME_MODES gameMode;
  }
  
  public List<GameModeButton> listGameModeButtons;
  Dictionary<GameModesManager.GAME_MODES, GameModeButton> dicoGameModeButtons;
  GameModeButton currGameModeButton;
  
  public Transform halo;
  public GameObject recordLevelGO;
  public GameObject recordWorldGO;
  public GameObject recordPersoGO;
  public GameObject backButton;
  
  void ResetGameModeInformations(GameModeButton gameModeButton) {
  }
  
  public override void Awake () {
    base.Awake();
    manager = this;
    dicoGameModeButtons = new Dictionary<GameModesManager.GAME_MODES, GameModeButton>();
    // Two entries with the same mode make Dictionary.Add throw.
    foreach (GameModeButton gameModeButton in listGameModeButtons)
      dicoGameModeButtons.Add(gameModeButton.gameMode, gameModeButton);
  }
  
  void Update () {
  }
  
  public void ResetCtryFlag() {
  }
  
  void Start () {
    // Defaults to the first entry, so the list must not be empty.
    currGameModeButton = listGameModeButtons[0];
    ProxyButton[] proxyButtons = GetComponentsInChildren<ProxyButton>();
    // Children are matched to listGameModeButtons by order; more ProxyButton children than entries
    // throw an out-of-range exception.
    for (int i = 0; i < proxyButtons.Length; i++)
      proxyButtons[i].parameter = listGameModeButtons[i];
  }
  
  void BackButtonHasBeenHit() {
    Destroy(gameObject);
  }
  
  void GameModeButtonHasBeenHit(GameModeButton gameModeButton) {
    currGameModeButton = gameModeButton;
    Menu.manager.GameModeHasBeenChosen(gameModeButton.gameMode);
  }
  
  void CountryFlagButtonHasBeenHit() {
  }
}
