/*
 * Single event popup: a hit on a list item starts that event through Menu, using the EventSetup
 * stored on the item's button.
 */
using System.Collections.Generic;

using UnityEngine;

public class MenuSingleEvent : AnimatedPopup {
  public static MenuSingleEvent manager = null;
  
  [System.Serializable]
  public class GameModeButton {
    public GameModesManager.GAME_MODES gameMode;
  }
  
  public List<GameModeButton> listGameModeButtons;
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
    // button.Data holds the EventSetup stored by Start; any other stored object makes the cast
    // throw.
    Menu.manager.SingleEventHasBeenChosen((AthleticEventsSetup.EventSetup)button.Data);
  }
  
  /// <summary>
  /// One item per event, the first nEventsPerColumn in the top list; each item's ProxyButton sends its UIButton here.
  /// </summary>
  void Start () {
    List<AthleticEventsSetup.EventSetup> listEventSetups = AthleticEventsSetup.manager.listEventSetups;
    for (int i = 0; i < listEventSetups.Count; i++) {
      GameObject item = Instantiate(listEventItemPrefab) as GameObject;
      // With nEventsPerColumn 4 and 6 events, events 0 to 3 go to the top list and 4 and 5 to the
      // bottom.
      item.transform.parent = (i < GameManager.manager.nEventsPerColumn ? scrollListEventsTop : scrollListEventsBottom).transform;
      UIButton button = item.GetComponent<UIButton>();
      button.Text = listEventSetups[i].eventName;
      button.Data = listEventSetups[i];
      ProxyButton proxyButton = item.GetComponent<ProxyButton>();
      // The proxy messages this popup with the item's UIButton, which EventButtonHasBeenHit reads
      // Data from.
      proxyButton.objectToSendMessageTo = transform;
      proxyButton.parameter = button;
    }
  }
  
  void BackButtonHasBeenHit() {
    Destroy(gameObject);
  }
}
