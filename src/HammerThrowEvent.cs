/*
 * Hammer throw event on AthleticEvent. Once media are ready it sets up the GUI camera, HUD,
 * battery and managers, then the thrower and its camera follow. The hammer's landing fills in the
 * result and calls ActionIsOver, which requests ads and opens the result screen 0.85 s later,
 * stopping the event. The clock runs from the start until the throw fails or the hammer hits.
 */
using UnityEngine;

public class HammerThrowEvent : AthleticEvent {
	public HammerThrowerFieldManager field;
	public HammerThrower hammerThrower;
	public HammerThrowerHammer hammer;
	/// <summary>
	/// Null when the current event is not a hammer throw.
	/// </summary>
	public static new HammerThrowEvent manager { get { return AthleticEvent.manager as HammerThrowEvent; } }
	public float boosterAnnounceThreshold;

	internal override void InitEvent(bool startChrono) {
		base.InitEvent(startChrono);
		shouldListenAndroidBackButton = true;
        shouldPauseInPhoneCall = true;
		
        animGUI = tk2dTweenManager.CreateInstance();
        animGFX3D = tk2dTweenManager.CreateInstance();
		
        cameraGUI = GameObject.Find("OrthoCamera").GetComponent<Camera>();
        m_CanvasHUD = cameraGUI.transform.Find("HUD").GetComponent<tk2dUIItem>();
		
		battery.Init(0.01f, HammerThrowVariables.manager.booster1Coef1, HammerThrowVariables.manager.booster1Coef2);

        soundsManager = SoundsManager.manager;
        langManager = LangManager.manager;

        GameObject.Find("MainLight").GetComponent<Light>().enabled = true;
		
        cameraGUI.orthographicSize = 15;
        cameraGUI.nearClipPlane = -34;
        cameraGUI.farClipPlane = 34;
	}
	
	public override void MediaManagerIsReady() {
		InitEvent(true);
		hammerThrower.Init();
		hammerThrower.cameraFollow.Init();
	}
	
	internal override void ActionIsOver() {
		// display admob banner / interstitial
		AdManager.manager.RequestBanner();
		AdManager.manager.RequestInterstitial();
		AdManager.manager.BanOrShowInterstitialAndBanner();
		
		// isStopped is set only when the delayed result screen opens. By then the thrower's failed
		// or hammerHit step has already halted the clock.
		vp_Timer.In (0.85f, delegate () {
			guiManager.ShowEventResultScreen(eventSetup, result.success);
			isStopped = true;
		});
	}

	internal override void InstantiateBooster() {
		GFXManager.manager.AddPropAt(
			"prop_sparks",
			LAYER.gfx3D,
			new Vector3(3.53f, 13.97f, -33.5f),
			Quaternion.identity);
	}

	public override void Update() 
	{
		if (!isStopped) {
				if (Time.timeScale > 0) {
					if (beginEvent) {
				if (hammerThrower.step != HammerThrower.STEP.failed &&
					hammerThrower.step != HammerThrower.STEP.hammerHit) {
					clock.IncTime(Time.deltaTime);
				}
			}
		}
	}
	}
}
