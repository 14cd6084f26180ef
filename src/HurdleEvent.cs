/*
 * Hurdles event on AthleticEvent. Once media are ready it sets up the GUI camera, HUD, battery and
 * managers, then the runner, hurdles, track, camera follow and opponent in that order. The clock
 * runs each frame from the start until the event is stopped. ActionIsOver turns the runner's
 * finish and time into the result, requests ads and opens the result screen 0.85 s later.
 */
using UnityEngine;

public class HurdleEvent : AthleticEvent {
	public Runner110Hurdles runner;
	public HurdlesManager hurdles;
	public HurdlesCameraFollowsTarget cameraFollowingRunner;
	public HurdlesTrackManager trackManager;
	public HurdlesFlyingCamera flyingCamera;
	public HurdlesOpponent hurdlesOpponent;
	public HurdlesVariables eventVariables;
	public static new HurdleEvent manager { get { return AthleticEvent.manager as HurdleEvent; } }

	internal override void InitEvent(bool startChrono) {
		base.InitEvent(startChrono);
		shouldListenAndroidBackButton = true;
        shouldPauseInPhoneCall = true;
		
        animGUI = tk2dTweenManager.CreateInstance();
        animGFX3D = tk2dTweenManager.CreateInstance();

        cameraGUI = GameObject.Find("OrthoCamera").GetComponent<Camera>();
        m_CanvasHUD = cameraGUI.transform.Find("HUD").GetComponent<tk2dUIItem>();

		battery.Init(0.01f, 7, 40);
		
        soundsManager = SoundsManager.manager;
        langManager = LangManager.manager;

        GameObject.Find("MainLight").GetComponent<Light>().enabled = true;
		
        cameraGUI.orthographicSize = 15;
        cameraGUI.nearClipPlane = -34;
        cameraGUI.farClipPlane = 34;
	}
	
	public override void MediaManagerIsReady() {
		InitEvent(true);
		runner.Init();
		hurdles.Init();
		trackManager.Init();
		trackManager.InstantiateGFX();
		cameraFollowingRunner.Init();
		hurdlesOpponent.Init();
	}
	
	internal override void ActionIsOver() {
		// display final score
		result.Set(clock.time, runner.runnerHasFinished && clock.time <= objective);
		// A persoRecord of 0 means there is no time yet, so any finished time beats it: 14.2
		// against 0 is a record, while 14.2 against 13.9 is not.
		result.recordBeaten = runner.runnerHasFinished && (persoRecord == 0 || clock.time < persoRecord);

		// display admob banner / interstitial
		AdManager.manager.RequestBanner();
		AdManager.manager.RequestInterstitial();
		AdManager.manager.BanOrShowInterstitialAndBanner();
		
		// The clock keeps counting during the 0.85 s delay until isStopped is set, but the result
		// was already fixed above.
		vp_Timer.In (0.85f, delegate () {
			guiManager.ShowEventResultScreen(eventSetup, result.success);
			isStopped = true;
		});
	}

	internal override void InstantiateBooster() {
        Vector3 offset = new Vector3(1, 1, -0.5f);
        GFXManager.manager.AddPropAt(
			"prop_sparks",
			LAYER.gfx3D,
			runner.transform.position + offset,
			Quaternion.identity);
	}

	public override void Update() {
		if (!isStopped) {
			if (Time.timeScale > 0) {
				if (beginEvent) {
					clock.IncTime(Time.deltaTime);
				}
			}
		}
	}
}
