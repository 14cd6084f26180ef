/*
 * Runs one runner through a race. Each frame, Update first advances the current step, then moves
 * the transform forward, then reads held input that raises relTargetSpeed. relSpeed is the 0..1
 * speed fraction that sets both the distance covered and every clip's playback rate.
 * relTargetSpeed is the value relSpeed eases toward while running. Awake must run first, since it
 * caches the authored clip speeds that all later rescaling starts from. Init must run before the
 * first start input, because the starter step reactivates the wings object that Init finds.
 * Entering a collider tagged Obstacle or Finish disables this component and ends the race.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Hurdles runner driven by a step machine: starter waits for input, animStart and animEnd play the
/// start clip while speed builds, run blends run clips, jump is entered on a tap and left on landing
/// or by collision.
/// </summary>
public class Runner110Hurdles : MonoBehaviour {
	/// <summary>
	/// Besides the transitions in the summary, run also falls back to starter when input has been
	/// released for more than 0.5 s.
	/// </summary>
	public enum STEP {
		starter,
		animStart,
		animEnd,
		run,
		jump
	};
	
	/// <summary>
	/// Evaluated on normalized start-clip progress to shape the start acceleration, and passed to
	/// MiscHelper.Lerp with every clip speed mapping.
	/// </summary>
	public AnimationCurve curveAcc;
	/// <summary>
	/// relSpeed threshold in animStart at which start dust emission is switched off, if it is still
	/// emitting.
	/// </summary>
	public float runnerStartSpeed;
	[HideInInspector]
	public float relSpeed;
	private float boosterCoef1;
	private bool boosterCoef1SetupOK;
	/// <summary>
	/// Product of the arrow coefficient and booster, computed once when the start clip reaches its
	/// end point; it seeds relTargetSpeed.
	/// </summary>
	private float boosterCoef2;
	private bool boosterCoef2SetupOK;
	
	/// <summary>
	/// relSpeed is pulled toward this in run; it decays there by 0.2 per second, and held input
	/// raises it, clamped to 0..1.
	/// </summary>
	private float relTargetSpeed;
	
	private STEP step;
	/// <summary>
	/// Time of the last frame with input held; in run, more than 0.5 s since then sends the runner
	/// back to starter.
	/// </summary>
	private float timeLastClick;
	/// <summary>
	/// Time.time at takeoff; the jump step measures its progress from it.
	/// </summary>
	private float timeJump;
	[HideInInspector]
	public bool runnerHasFinished;
	
	/// <summary>
	/// Any iTween running on this object and its children is stopped when the race starts.
	/// </summary>
	public Transform jaugeVitesse;
	
	/// <summary>
	/// Set true the first time input is held while relSpeed is 0.6 or more.
	/// </summary>
	private bool runnerHasAcceleratedSinceJump;

	// anim
	public Animation animationRunner;
	/// <summary>
	/// Authored speeds read in Awake; speed changes are computed from these, so repeated rescaling
	/// doesn't compound.
	/// </summary>
	private float clipAnimStartInitSpeed;
	private float clipAnimRunInitSpeed;
	private float clipAnimRunFastInitSpeed;

	/// <summary>
	/// Clip names on animationRunner; Awake indexes the start, run and fast run ones, so they must
	/// exist there.
	/// </summary>
	public String clipAnimStart;
	/// <summary>
	/// animEnd switches to run once the start clip time reaches (1/speed) times this; e.g. speed 2
	/// and 1.5 give 0.75.
	/// </summary>
	public float clipAnimStartTimeMove;
	public String clipAnimIdle;
	public String clipAnimRun;
	/// <summary>
	/// Multiplies the authored run speed to form the first end passed to MiscHelper.Lerp, with the
	/// authored speed as the second and relSpeed as the factor.
	/// </summary>
	public float refVelocityAnimRun;
	public String clipAnimRunFast;
	public float refVelocityAnimRunFast;
	public String clipAnimJump;
	public String clipAnimHit;
	
	// anim wings
	public String wingsGOName;
	/// <summary>
	/// Wing clips are restarted, rescaled and blended in step with the runner clips.
	/// </summary>
	public Animation animationWings;
	private float clipAnimWingsRunInitSpeed;
	private float clipAnimWingsRunFastInitSpeed;

	public String clipAnimWingsRun;
	public String clipAnimWingsRunFast;
	
	// GFX / Trail
	public TrailRenderer trailJump;
	/// <summary>
	/// Gives one burst when the race starts, with continuous emission turned off.
	/// </summary>
	public ParticleEmitter startDust;
	
	/// <summary>
	/// Shaken sideways on each jump as tap feedback.
	/// </summary>
	public Transform tapTapFeedback;
	
	

	// staic
	public static Runner110Hurdles manager;
	
	/// <summary>
	/// Found by name in Awake, which throws if no object named CameraGUI exists.
	/// </summary>
	private Camera cameraGUI;
	private int frameNumberWhenRun;
	private bool fingerVertMove;
	private float timeLatestFingerVerticalMove;
	class FINGERPOS
	{
		public float time;
		public int fingerID;
		public FINGERPOS(int fingerID, Vector2 pos, float time)
		{
		}
	};
	private List<FINGERPOS> listFingerPos;
	
	private float startMouseTime;
	private int fingerID;
	/// <summary>
	/// Found by name and hidden in Init; shown again, with its parent moved to the origin, when the
	/// race starts.
	/// </summary>
	private GameObject wingsGO;
	
	
	

	/// <summary>
	/// Caches references and the authored clip speeds and sets the resting state; the last instance
	/// to wake becomes manager.
	/// </summary>
	void Awake () {
		listFingerPos = new List<FINGERPOS>();
		
		manager = this;
		
		cameraGUI = GameObject.Find("CameraGUI").camera;
		
		// The Animation indexer returns null for a missing clip name, so a wrong name makes these
		// lines throw.
		clipAnimStartInitSpeed = animationRunner[clipAnimStart].speed;
		clipAnimRunInitSpeed = animationRunner[clipAnimRun].speed;
		clipAnimRunFastInitSpeed = animationRunner[clipAnimRunFast].speed;
		
		clipAnimWingsRunInitSpeed = animationWings[clipAnimWingsRun].speed;
		clipAnimWingsRunFastInitSpeed = animationWings[clipAnimWingsRunFast].speed;
		
		// The trail stays hidden until a jump enables it.
		trailJump.enabled = false;
		
		relSpeed = 0f;
		relTargetSpeed = 0f;
		
		step = STEP.starter;
	}
	
	/// <summary>
	/// Clears session progress and the reward lists before a race and hides the wings until the
	/// start input.
	/// </summary>
	public void Init () {
		AgendaManager.manager.currSessionProgress = 0f;
		
		wingsGO = GameObject.Find(wingsGOName);
		wingsGO.active = false;
		
		AgendaManager.manager.listGivenRewards.Clear();
		MouseEvents.manager.listFingerIDOnMe.Clear();
	}
	
	
	private void StopFingerVertMoveDetection () {
		
	}
	
	private void FingerVertMoveHasBeenDetected () {
		
	}
	
	/// <summary>
	/// The step switch runs first, so movement and input below act on the step the switch may just
	/// have set.
	/// </summary>
	void Update () {		
		switch(step) {
			case STEP.starter : {
				// Any newly started finger, or Space, starts the race.
				if(FingerEvents.manager.listFingerStarted.Count > 0 || NsnInput.KeyDown(KeyCode.Space)) {
					Hashtable param = new Hashtable();
					param.Add("isShake", true);
					param.Add("numberOfShakes", 1);
					param.Add("shakeAmount", new Vector3(5f, 5f, 5f));
					param.Add("time", 0.5f);
					param.Add("space", Space.Self);
					// One 0.5 s shake of 5 units per axis as start feedback.
					iTween.ShakePosition(gameObject, param);
					
					AgendaManager.manager.listGivenRewards.Clear();
					AgendaManager.manager.sessionRewardInfoItems.Reset();
					AgendaManager.manager.sessionRewardInfoCash.Reset();
					AgendaManager.manager.sessionRewardInfoXP.Reset();
					AgendaManager.manager.currMaxMultiplierGiven = 1f;
					
					iTween.Stop(jaugeVitesse.gameObject, true);
					
					// Restart the start clip from 0 at its authored speed, because earlier frames
					// or runs left its speed rescaled.
					animationRunner[clipAnimStart].time = 0f;
					animationRunner[clipAnimStart].speed = clipAnimStartInitSpeed;
					animationRunner.Play(clipAnimStart);
					
					animationWings[clipAnimWingsRun].time = 0f;
					animationWings[clipAnimWingsRun].speed = clipAnimWingsRunInitSpeed;
					
					wingsGO.active = true;
					wingsGO.transform.parent.position = Vector3.zero;
					animationWings.Play(clipAnimWingsRun);
					
					// Emission is turned off and Emit is called once, so the dust comes as a
					// single burst.
					startDust.particleEmitter.emit = false;
					startDust.particleEmitter.Emit();
					SoundEvents.manager.Play("runnerStart");
					SoundEvents.manager.Play("runnerRun");
					SoundEvents.manager.PlayLoop("runnerLoop");
					
					step = STEP.animStart;
				}
				break;
			}
			
			case STEP.animStart : {
				// Kept only in the frame the end point is reached; otherwise the else branch
				// replaces it.
				relSpeed += 0.8f * Time.deltaTime;
				relSpeed = Mathf.Min(relSpeed, 0.6f);
				
				// The end point is 1/speed in clip time, with the speed set last frame; e.g. speed
				// 0.5 ends at time 2.
				if(animationRunner[clipAnimStart].time >= (1f / animationRunner[clipAnimStart].speed)) {
					boosterCoef2 = LevelProgressionManager.manager.GetCoefOfArrow(0, clipAnimStartInitSpeed) * MoneyTable.manager.GetBoosterForCurrSPFXOfType(SPFXType.ARROW);
									
					relTargetSpeed = boosterCoef2;
					// The boosted target is capped at full speed.
					relTargetSpeed = Mathf.Min(relTargetSpeed, 1f);					
					
					animationWings[clipAnimWingsRun].time = 0f;
					animationWings[clipAnimWingsRun].speed = clipAnimWingsRunInitSpeed;
					animationWings.Play(clipAnimWingsRun);
					
					step = STEP.animEnd;
				}
				else {
					// Progress is time divided by 1/speed, i.e. time×speed; e.g. time 0.5 at speed
					// 1 gives 0.5, curve 0.4 and booster 1.5 give 0.6.
					relSpeed = MoneyTable.manager.GetBoosterForCurrSPFXOfType(SPFXType.STARTER) * curveAcc.Evaluate(animationRunner[clipAnimStart].time / ( 1f / animationRunner[clipAnimStart].speed));
					relSpeed = MiscHelper.ClampValue(relSpeed, 0f, 0.9f);
					
					// A faster clip also moves the end point at 186 earlier, so speed and timing
					// feed into each other.
					animationRunner[clipAnimStart].speed = MiscHelper.Lerp(0.45f * clipAnimRunFastInitSpeed, clipAnimStartInitSpeed , relSpeed, curveAcc);
					animationWings[clipAnimWingsRun].speed = MiscHelper.Lerp(0.45f * clipAnimWingsRunFastInitSpeed, clipAnimWingsRunInitSpeed, relSpeed, curveAcc);
					if(startDust.particleEmitter.emit && relSpeed >= runnerStartSpeed) {
						startDust.particleEmitter.emit = false;
					}
				}
				break;
			}
			
			case STEP.animEnd : {
				// Curve input is the time past the end point over 1/(speed×timeMove); e.g. speed
				// 1, timeMove 2, time 1.5 gives 0.5/0.5 = 1.
				relSpeed = MoneyTable.manager.GetBoosterForCurrSPFXOfType(SPFXType.STARTER) * curveAcc.Evaluate((animationRunner[clipAnimStart].time - (1f / animationRunner[clipAnimStart].speed)) / ( 1f / (animationRunner[clipAnimStart].speed * clipAnimStartTimeMove)));
				relSpeed = Mathf.Clamp(relSpeed, 0.6f, 1f);
				
				// With speed 1 and clipAnimStartTimeMove 2 this hands over at clip time 2.
				if(animationRunner[clipAnimStart].time >= (1f / animationRunner[clipAnimStart].speed) * clipAnimStartTimeMove) {
					// The run clip starts only now: playing it stops the start clip, whose time this step reads.
					animationRunner[clipAnimRun].time = 0f;
					animationRunner[clipAnimRun].speed = clipAnimRunInitSpeed;
					animationRunner.Play(clipAnimRun);
					step = STEP.run;
				}
				else {
					animationRunner[clipAnimStart].speed = MiscHelper.Lerp(0.45f * clipAnimRunFastInitSpeed, clipAnimStartInitSpeed, relSpeed, curveAcc);
					animationWings[clipAnimWingsRun].speed = MiscHelper.Lerp(0.45f * clipAnimWingsRunFastInitSpeed, clipAnimWingsRunInitSpeed, relSpeed, curveAcc);
				}
				break;
			}
			
			case STEP.run : {
				// The target decays by 0.2 per second without going below 0; held input adds back
				// to it.
				relTargetSpeed = Mathf.Max(relTargetSpeed - 0.2f * Time.deltaTime, 0f);
				// Each frame closes 1.2×deltaTime of the gap; at 60 fps that is 2% of it.
				relSpeed = Mathf.Lerp(relSpeed, relTargetSpeed, 1.2f * Time.deltaTime);
				relSpeed = Mathf.Min(1f, relSpeed);
				// Below 0.6 the start clip and the wings run loop stand in for running, at speeds
				// mapped from relSpeed.
				if(relSpeed < 0.6f) {
					animationRunner[clipAnimStart].speed = MiscHelper.Lerp(0.45f * clipAnimRunFastInitSpeed, clipAnimStartInitSpeed, relSpeed, curveAcc);
					animationWings[clipAnimWingsRun].speed = MiscHelper.Lerp(0.45f * clipAnimWingsRunFastInitSpeed, clipAnimWingsRunInitSpeed, relSpeed, curveAcc);
					animationRunner.Play(clipAnimStart);
					animationWings.Play(clipAnimWingsRun);
				}
				else {
					animationRunner[clipAnimRun].speed = MiscHelper.Lerp(refVelocityAnimRun * clipAnimRunInitSpeed, clipAnimRunInitSpeed, relSpeed, curveAcc);
					animationRunner[clipAnimRunFast].speed = MiscHelper.Lerp(refVelocityAnimRunFast * clipAnimRunFastInitSpeed, clipAnimRunFastInitSpeed, relSpeed, curveAcc);
					animationWings[clipAnimWingsRun].speed = MiscHelper.Lerp(refVelocityAnimRun * clipAnimWingsRunInitSpeed, clipAnimWingsRunInitSpeed, relSpeed, curveAcc);
					animationWings[clipAnimWingsRunFast].speed = MiscHelper.Lerp(refVelocityAnimRunFast * clipAnimWingsRunFastInitSpeed, clipAnimWingsRunFastInitSpeed, relSpeed, curveAcc);
					// All four run clips get weight InverseLerp(0.5, 1, relSpeed), faded over 0.5
					// s; relSpeed 0.75 gives 0.5, and the minimum here is 0.2.
					animationRunner.Blend(clipAnimRun, Mathf.InverseLerp(0.5f, 1f, relSpeed), 0.5f);
					animationRunner.Blend(clipAnimRunFast, Mathf.InverseLerp(0.5f, 1f, relSpeed), 0.5f);
					animationWings.Blend(clipAnimWingsRun, Mathf.InverseLerp(0.5f, 1f, relSpeed), 0.5f);
					animationWings.Blend(clipAnimWingsRunFast, Mathf.InverseLerp(0.5f, 1f, relSpeed), 0.5f);
				}
				
				// A press or Space during run starts a jump.
				if(FingerEvents.manager.fingerHasBeenPressed || Input.GetKeyDown(KeyCode.Space)) {
					trailJump.enabled = true;
					animationRunner.Play(clipAnimJump);
					animationWings.Stop();
					// A jump drops the speed to 0.6 and sets the target to match, so each jump
					// costs speed above that.
					relSpeed = 0.6f;
					relTargetSpeed = relSpeed;
					
					Hashtable param = new Hashtable();
					param.Add("isShake", true);
					param.Add("numberOfShakes", 1);
					// 45-unit shake on x only, over 0.3 s.
					param.Add("shakeAmount", new Vector3(45f, 0f, 0f));
					param.Add("time", 0.3f);
					param.Add("space", Space.Self);
					iTween.ShakePosition(tapTapFeedback.gameObject, param);
					
					timeJump = Time.time;
					step = STEP.jump;
				}
				
				break;
			}
			
			
			case STEP.jump : {
				// The runner rises and falls on a half sine of jumpMaxHeight over jumpDuration, then runs on.
				float jumpProgress = Mathf.Min((Time.time - timeJump) / HurdlesVariables.manager.jumpDuration, 1f);
				// Height is set absolutely, so y returns to 0 at progress 1; at half the duration
				// it is jumpMaxHeight.
				transform.position = new Vector3(transform.position.x, Mathf.Sin(Mathf.PI * jumpProgress) * HurdlesVariables.manager.jumpMaxHeight, transform.position.z);
				if(jumpProgress >= 1f) {
					trailJump.enabled = false;
					step = STEP.run;
				}
				break;
			}
		}
		
		// The runner goes down the track at relSpeed times the top speed.
		if(step != STEP.starter) {
			transform.position += Vector3.forward * relSpeed * HurdlesVariables.manager.runnerMaxSpeed * Time.deltaTime;
		}
		
		// Held input is read only during the start steps and run, not during a jump or while
		// waiting.
		if(step == STEP.run || step == STEP.animStart || step == STEP.animEnd) {
			if(Input.GetKey(KeyCode.Space) || FingerEvents.manager.listFingerOnMe.Count > 0) {
				if(step == STEP.animStart || step == STEP.animEnd) {
					// During the start, each held frame adds 0.04 below relSpeed 0.6 and 0.015
					// above; in run it adds 0.015, so the gain per second scales with frame rate.
					if(relSpeed < 0.6f) {
						relTargetSpeed += 0.04f;
					}
					else {
						relTargetSpeed += 0.015f;
					}
				}
				else {
					relTargetSpeed += 0.015f;
				}
				
		
				relTargetSpeed = Mathf.Clamp(relTargetSpeed, 0f, 1f);
				timeLastClick = Time.time;
				
				
				
				if(relSpeed >= 0.6f && !runnerHasAcceleratedSinceJump) {
					runnerHasAcceleratedSinceJump = true;
				}			
			}
			else {
				// Only in run: the clips are reset and stopped, idle plays, and the step returns
				// to starter, which also stops forward movement.
				if(Time.time - timeLastClick > 0.5f && step == STEP.run) {
					timeLastClick = Time.time; // otherwise next steps could be triggered quite soon, and one would be irritated not to see a transition
					animationRunner[clipAnimRunFast].speed = clipAnimRunFastInitSpeed;
					animationRunner[clipAnimRun].speed = clipAnimRunInitSpeed;
					
					animationRunner.Stop(clipAnimRunFast);
					animationRunner.Stop(clipAnimRun);
					
					animationRunner.Play(clipAnimIdle);
					
					animationWings[clipAnimWingsRunFast].speed = clipAnimWingsRunFastInitSpeed;
					animationWings[clipAnimWingsRun].speed = clipAnimWingsRunInitSpeed;
					
					animationWings.Stop(clipAnimWingsRunFast);
					animationWings.Stop(clipAnimWingsRun);
					
					step = STEP.starter;
					SoundEvents.manager.StopLoop("runnerLoop", 0.2f);
				}
			}
		}
	}
	
	/// <summary>
	/// Both handled tags disable this component, so Update stops moving the runner; the coroutine
	/// started here keeps running, since disabling a component doesn't stop coroutines.
	/// </summary>
	void OnTriggerEnter (Collider col) {
		if(col.collider.tag == "Obstacle") {
			StartCoroutine("StopRunnerWall");
			// Passes the impact speed to the hurdle's HurdleWasHit handler; DontRequireReceiver
			// avoids an error when there is none.
			col.SendMessage("HurdleWasHit", relSpeed, SendMessageOptions.DontRequireReceiver);
			
			// Looked up by name on each hit, so an object named ViseurBonus with that component
			// must exist.
			GameObject.Find("ViseurBonus").GetComponent<ViseurBonus>().StopViseurBonus(false);
			
			// stupid, but we don't know which of the two colliders (level & runner) is detected first
			Runner110Hurdles.manager.enabled = false;
		}
		else if(col.collider.tag == "Finish") {
			Runner110Hurdles.manager.enabled = false;
			
			animationRunner.Stop();
			animationWings.Stop();
			
			// Marks the session as fully complete before the level end and rewards are processed.
			AgendaManager.manager.currSessionProgress = 1f;
			
			trailJump.enabled = false;
			
			GameObject.Find("ViseurBonus").GetComponent<ViseurBonus>().StopViseurBonus(false);
			
			LevelProgressionManager.manager.LevelHasEnded();
			
			SoundEvents.manager.Play("panicBell");
			SoundEvents.manager.StopLoop("runnerLoop", 0.2f);
			
			UINGUI.manager.sessionResult.gameObject.SetActive(true);
			// Rewards are granted after the result panel is shown; runnerHasFinished is set before
			// the event is reported over.
			AgendaManager.manager.GivePromisedRewards();
			runnerHasFinished = true;
			AthleticEvent.manager.ActionIsOver();
		}
	}
	
	/// <summary>
	/// The runner smashed into a hurdle: the hit clip plays, the trail and the run loop
	/// stop, and once the clip is over the race ends unfinished.
	/// </summary>
	IEnumerator StopRunnerWall () {
		animationRunner.Play(clipAnimHit);
		trailJump.enabled = false;
		SoundEvents.manager.StopLoop("runnerLoop", 0.2f);
		// Waits the clip's length in seconds, which isn't scaled by its playback speed.
		yield return new WaitForSeconds(animationRunner[clipAnimHit].length);
		AthleticEvent.manager.ActionIsOver();
	}
	


	public void InstantiateGFX () {
		// by default, jump particles are disactivated
		trailJump.enabled = false;
	}
	
	public void InstantiateBooster () {
		
	}
}
