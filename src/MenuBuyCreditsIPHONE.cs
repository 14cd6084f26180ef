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
  /// <summary>
  /// Store ids of the six credit packs.
  /// </summary>
  public string[] productIds;
  STEP step;
  
  void SetCreditsText() {
  }
  
  void Awake () {
    manager = this;
    StoreKitManager.purchaseSuccessfulEvent += PurchaseSuccessful;
    StoreKitManager.purchaseFailedEvent += PurchaseFailed;
    StoreKitManager.purchaseCancelledEvent += PurchaseCanceled;
  }
  
  void Start () {
  }
  
  void OnDestroy() {
    StoreKitManager.purchaseSuccessfulEvent -= PurchaseSuccessful;
    StoreKitManager.purchaseFailedEvent -= PurchaseFailed;
    StoreKitManager.purchaseCancelledEvent -= PurchaseCanceled;
  }
  
  void DestroyMessage() {
    if (message != null)
      Destroy(message);
  }
  
  /// <summary>
  /// Handlers for purchase success, failure and cancel. Success has an empty body (there are no credits to add);
  /// failure and cancel take the message down and give Back again.
  /// </summary>
  void PurchaseSuccessful(StoreKitTransaction transaction) {
  }
  
  void PurchaseFailed(string error) {
    DestroyMessage();
    step = STEP.ok;
    backButton.SetActive(true);
  }
  
  void PurchaseCanceled(string error) {
    PurchaseFailed(error);
  }
  
  void StartPurchasing(int indexProd) {
    if (step == STEP.wait)
      return;
    step = STEP.wait;
    message = Instantiate(messagePrefab) as GameObject;
    backButton.SetActive(false);
    StoreKitBinding.purchaseProduct(productIds[indexProd], 1);
  }
  
  void BackButtonHasBeenHit() {
    DestroyMessage();
    Destroy(gameObject);
  }
  
  void Credits1HasBeenHit() {
    StartPurchasing(0);
  }
  
  void Credits2HasBeenHit() {
    StartPurchasing(1);
  }
  
  void Credits3HasBeenHit() {
    StartPurchasing(2);
  }
  
  void Credits4HasBeenHit() {
    StartPurchasing(3);
  }
  
  void Credits5HasBeenHit() {
    StartPurchasing(4);
  }
  
  void Credits6HasBeenHit() {
    StartPurchasing(5);
  }
}
