using UnityEngine;

/// <summary>
/// Buy-credits screen for iPhone with six credit packs; its purchase callbacks take StoreKit
/// transactions.
/// </summary>
public class MenuBuyCreditsIPHONE : MonoBehaviour {
  public static MenuBuyCreditsIPHONE manager = null;
  
  /// <summary>
  /// Two states: ok and wait.
  /// </summary>
  public enum STEP {
    ok,
    wait,
  };
  
  public GameObject messagePrefab;
  GameObject message;
  public GameObject backButton;
  STEP step;
  
  void SetCreditsText() {
  }
  
  void Awake () {
  }
  
  void Start () {
  }
  
  void OnDestroy() {
  }
  
  void DestroyMessage() {
  }
  
  /// <summary>
  /// Handlers for purchase success, failure and cancel; all three bodies are empty.
  /// </summary>
  void PurchaseSuccessful(StoreKitTransaction transaction) {
  }
  
  void PurchaseFailed(string error) {
  }
  
  void PurchaseCanceled(string error) {
  }
  
  void StartPurchasing(int indexProd) {
  }
  
  void BackButtonHasBeenHit() {
  }
  
  void Credits1HasBeenHit() {
  }
  
  void Credits2HasBeenHit() {
  }
  
  void Credits3HasBeenHit() {
  }
  
  void Credits4HasBeenHit() {
  }
  
  void Credits5HasBeenHit() {
  }
  
  void Credits6HasBeenHit() {
  }
}
