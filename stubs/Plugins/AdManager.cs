// Stand-in for the ad service: each request is logged ("ad: ...") and no ad is shown.
using UnityEngine;

/// <summary>
/// Asks the ad network for banners and interstitials. Made on first use when no scene holds one.
/// </summary>
public class AdManager : MonoBehaviour {
	static AdManager instance;

	public static AdManager manager {
		get {
			if (instance == null)
				instance = new GameObject("AdManager").AddComponent<AdManager>();
			return instance;
		}
	}

	void Awake() {
		instance = this;
	}

	public void RequestBanner() {
		Host.Log("ad: RequestBanner");
	}

	public void RequestInterstitial() {
		Host.Log("ad: RequestInterstitial");
	}

	public void BanOrShowInterstitialAndBanner() {
		Host.Log("ad: BanOrShowInterstitialAndBanner");
	}
}
