using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Single-event menu with top and bottom scroll lists of events.
/// </summary>
public class MenuSingleEvent : AnimatedPopup {
  public static MenuSingleEvent manager = null;
  
  [System.Serializable]
  public class GameModeButton {
    public GameModesManager.GAME_MODES gameMode;
  }
  
  public List<GameModeButton> listGameModeButtons;
  /// <summary>
  /// Each game mode is a dictionary key, so it can appear only once in the list.
  /// </summary>
  Dictionary<GameModesManager.GAME_MODES, GameModeButton> dicoGameModeButtons;
  
  public Transform halo;
  public UIScrollList scrollListEventsTop;
  public UIScrollList scrollListEventsBottom;
  public GameObject listEventItemPrefab;
  
  void ResetEventInformations(AthleticEventsSetup.EventSetup eventSetup) {
  }
  
  public override void Awake () {
  }
  
  void EventButtonHasBeenHit(UIButton button) {
  }
  
  void Start () {
  }
  
  void BackButtonHasBeenHit() {
  }
}
