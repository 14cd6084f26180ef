/*
 * Runs the football juggling event on top of AthleticEvent. MediaManagerIsReady initialises the
 * event, then the player, racket and ball. InitEvent sets up the GUI camera, HUD, battery and
 * managers, schedules TimeIsOut after matchDuration, and polls Action every 0.2 s. Action tracks
 * the racket's best streak, ends the match in victory once that streak reaches the objective, and
 * feeds the perspective manager. A win or a timeout plays its end pose and sound, then waits for
 * the music manager to stop before reporting. The clock only runs once the event has begun and the
 * perspective is not at the bottom step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FootballEvent : AthleticEvent {
	public FootballPlayer player;
	public FootballRacket racket;
	public FootballBall ball;
	private int nPix;
	/// <summary>
	/// Casts the base manager, so this is null while the current event is not football.
	/// </summary>
	public static new FootballEvent manager { get { return AthleticEvent.manager as FootballEvent; } }
	public PerspectiveManager perspectiveManager;
	public float matchDuration;
	[HideInInspector] public bool ballIsFlying;
	public List<FootballLimits> listLimits;
	[HideInInspector] public List<GameObject> listTrailsLimitsGO = new List<GameObject>();

	internal override void InitEvent(bool startChrono) {
		base.InitEvent(startChrono);
		shouldListenAndroidBackButton = true;
        shouldPauseInPhoneCall = true;
		
        animGUI = tk2dTweenManager.CreateInstance();
        animGFX3D = tk2dTweenManager.CreateInstance();
        
        cameraGUI = GameObject.Find("OrthoCamera").GetComponent<Camera>();
        m_CanvasHUD = GameObject.Find("HUD").GetComponent<tk2dUIItem>();
		
		battery.Init(0.01f, FootballVariables.manager.booster1Coef1, FootballVariables.manager.booster1Coef2);
		
        soundsManager = SoundsManager.manager;
        langManager = LangManager.manager;
		
        cameraGUI.orthographicSize = 15;
        cameraGUI.nearClipPlane = -34;
        cameraGUI.farClipPlane = 34;

        GameObject.Find("MainLight").GetComponent<Light>().enabled = true;

        // The delegate skips the timeout if the event object has been destroyed or the match has
        // already been won.
        vp_Timer.In(FootballEvent.manager.matchDuration, delegate() {
			if (this != null && !eventFinished)
				TimeIsOut();
        });

        // Action runs at once and then every 0.2 s.
        InvokeRepeating ("Action", 0, 0.2f);
		
        // The first CheckFPS comes after 5 s, then it repeats every 5 s.
        InvokeRepeating ("CheckFPS", 5, 5);
	}
	
    private void Action () {
		// While ballIsFlying is set, the streak is not checked and the perspective is not updated.
		if (!FootballEvent.manager.ballIsFlying) {
			if (racket.score > racket.maxScore)
				racket.maxScore = racket.score;
			// The match is won once the best streak reaches the objective.
			if (racket.maxScore >= objective && !eventFinished && !timeOut)
				ActionIsOver();

			FootballEvent.manager.perspectiveManager.Manage (ball.transform.position, racket.score);
		}
        nPix = 0;
    }
	
	public override void MediaManagerIsReady() {
		Debug.Log("MediaManagerIsReady");
		InitEvent(true);
		player.Init();
		racket.Init();
		ball.Init();
	}

	internal override void InstantiateBooster() {
		StartCoroutine(this.Coroutine_InstantiateBooster());
	}
	
	/// <summary>
	/// Spawns sparks at a fixed position and ends one frame later.
	/// </summary>
	private IEnumerator Coroutine_InstantiateBooster() {
		GFXManager.manager.AddPropAt(
			"prop_sparks",
			LAYER.gfx3D,
			new Vector3(-4.2f, 16.37f, 0),
			Quaternion.identity);
		
		yield return null;
	}
	
	/// <summary>
	/// A timeout is a loss at the best streak, and the record counts only if that streak is above
	/// persoRecord. It requests ads, hides the ball, plays the failure pose and restarts every
	/// limit's alert animation.
	/// </summary>
	internal override void TimeIsOut() {
		timeOut = true;
		// display final score
		result.Set(racket.maxScore, false);
		result.recordBeaten = racket.maxScore > persoRecord;
		
		// display admob banner / interstitial
		AdManager.manager.RequestBanner();
		AdManager.manager.RequestInterstitial();
		AdManager.manager.BanOrShowInterstitialAndBanner();
		
		this.ball.BallVanish();
		this.player.EndFailure();
			
		foreach (FootballLimits limit in FootballEvent.manager.listLimits) {
			// Stopping first makes alert start over from its beginning.
			limit.GetComponent<Animation>().Stop();
			limit.animation.Play("alert");
		}

		StartCoroutine(this.TimeIsOutCoroutine());
	}

	private IEnumerator TimeIsOutCoroutine() {
		SoundEffectsManager.manager.PlaySound(SoundEffectsManager.manager.looseLevel);
		
		// The report waits for as long as the music manager reports that it is playing.
		while (MusicManagerSimple.manager.IsPlaying()) {
			yield return null;
		}
		EventIsOverTimeOut();
	}
	
	/// <summary>
	/// The objective is reached: it records the best streak as won and plays the victory pose.
	/// </summary>
	internal override void ActionIsOver() {
		// Setting eventFinished first stops both Action and the match timer from ending the match
		// a second time.
		eventFinished = true;
		result.Set(racket.maxScore, true);
		this.player.EndVictory();
		StartCoroutine(this.ActionIsOverCoroutine());
	}
	
	private IEnumerator ActionIsOverCoroutine() {
		SoundEffectsManager.manager.PlaySound(SoundEffectsManager.manager.winLevel);
		
		while (MusicManagerSimple.manager.IsPlaying()) {
			yield return null;
		}
		// The record counts only when the best streak is strictly above persoRecord, so 12 against
		// 12 is not a record.
		EventIsOverFinished(racket.maxScore, true, racket.maxScore > persoRecord);
	}

	public override void Update() {
		if (!isStopped) {
			if (Time.timeScale > 0) {
				if (beginEvent) {
					// The clock pauses while the perspective is at the bottom step.
					if (FootballEvent.manager.perspectiveManager.step != PerspectiveManager.STEP.ATBOTTOM)
						clock.IncTime(Time.deltaTime);
				}
			}
		}
	}
}
