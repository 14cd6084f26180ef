// Stand-in for the StoreKit billing plug-in: every purchase is answered unpaid (failed), never paid.
using System;
using UnityEngine;

/// <summary>
/// A completed purchase.
/// </summary>
public class StoreKitTransaction {
}

/// <summary>
/// The store's answers to a purchase. Only purchaseFailedEvent is ever raised here.
/// </summary>
public class StoreKitManager {
	public static Action<StoreKitTransaction> purchaseSuccessfulEvent;
	public static Action<string> purchaseFailedEvent;
	public static Action<string> purchaseCancelledEvent;
}

/// <summary>
/// Calls into the store.
/// </summary>
public class StoreKitBinding {
	/// <summary>
	/// Logs "store: purchase id xN"; on the next frame the store answers purchaseFailedEvent("unpaid").
	/// </summary>
	public static void purchaseProduct(string productIdentifier, int quantity) {
		Host.Log("store: purchase " + productIdentifier + " x" + quantity);
		int frame = Time.frameCount;
		Action answer = null;
		answer = delegate () {
			if (Time.frameCount == frame)
				return;
			Host.onFrame -= answer;
			if (StoreKitManager.purchaseFailedEvent != null)
				StoreKitManager.purchaseFailedEvent("unpaid");
		};
		Host.onFrame += answer;
	}
}
