/*
 * Drives the hammer thrower from finger input. Init plays runStart over one second and spawns the
 * thrower graphics. Once the event begins, Update moves from starter to turn. Each frame it then
 * measures how fast the finger circles the rotation point, eases relRotSpeed toward full or
 * initial speed, turns the thrower by the accumulated angle and sizes the speed gauge. Releasing
 * the finger after at least one full turn plays the throw clip and gives the hammer its launch
 * velocity, and the hammer's landing then sets the final step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HammerThrower : MonoBehaviour {
	private float boosterCoef1;
	private bool boosterCoef1SetupOK;
	private float boosterCoef2;
	private bool boosterCoef2SetupOK;
	
	public static HammerThrower manager;
	[HideInInspector] public STEP step;

	ParticleEmitter sweatParticlesEmitter;
	public string sweatParticlesParentName;
	float sweatMinMaxParticlesEmision;
	
	private Camera cameraGUI;
	public HammerThrowCameraFollowsTarget cameraFollow;
	public Transform rotationPoint;
	public Transform startPosTransf;
	public Transform endPosTransf;
	public Transform jaugeVitesse;
	
    public enum STEP {
        starter,
        turn,
        throwing,
		animStart,
		hammerHit,
		failed
    };
	
	public float turnDir;
	private float rotatedAngle;
	private float relRotSpeed;
	private float targetRelRotSpeed;
	private float fingerRotSpeed;
	private bool isAccelerating; // finger is on the screen
	private Quaternion startRotation;
	
	public Animation animationThrower;
	private float clipAnimStartInitSpeed;
	private float clipAnimTurn1InitSpeed;
	private float clipAnimTurn2InitSpeed;
	public string clipAnimStart;
	public string clipAnimTurn1;
	public string clipAnimTurn2;
	public string clipAnimThrow;
	public string clipAnimSleep;
	
	#region outcomes
	public HammerThrowerHammer hammer;
	#endregion

	private float coefLerpMaterialFingerTrailLocal;
	private List<FINGERPOS> listFingerPos;
	private float lastTimeCycleSoundPlayed;
	private float lastFingerAngle;

	private class FINGERPOS {
		public float time;
		
		public FINGERPOS(Vector2 pos, float time) {
			this.time = time;
		}
	}

	void Awake () {
		manager = this;
		
		startRotation = transform.localRotation;
		// The spin starts at the initial relative speed.
		relRotSpeed = HammerThrowVariables.manager.throwerInitRelRotSpeed;
		// Find must return the named object here, or this line throws.
		sweatParticlesEmitter = GameObject.Find(sweatParticlesParentName).GetComponentInChildren<ParticleEmitter>();
	}
	
	
	// Use this for initialization
	public void Init() {
		animationThrower["runStart"].normalizedTime = 0;
		animationThrower.Play("runStart");
		// A speed equal to the clip length makes the clip last one second.
		animationThrower["runStart"].speed = animationThrower["runStart"].clip.length;
		
		if (sweatParticlesEmitter != null)
			sweatMinMaxParticlesEmision = sweatParticlesEmitter.minEmission++ * 10;
		InstantiateGFX();
	}
	
	void ActionIsOver () {
		animationThrower.Play("shakeThrower");
    }
	
	void Accelerate() {
		isAccelerating = true;
		// Sweat particles start 1.01 s after the press and repeat every 2 s until release cancels
		// them.
		InvokeRepeating("AddSweatParticles", 1.01f, 2);
    }
	
	void DoNotAccelerate() {
      CancelInvoke("AddSweatParticles");
      isAccelerating = false;
      // Release resets the target to the initial speed and clears the finger speed.
      targetRelRotSpeed = HammerThrowVariables.manager.throwerInitRelRotSpeed;
      this.fingerRotSpeed = 0;
	}
	
	void AddSweatParticles() {
		sweatParticlesEmitter.Emit();
	}
	
	/// <summary>
	/// The spin: once the event has begun, the finger held down and turned around the rotation point (at least
	/// minFingerRotRadius pixels away, at least minFingerRotSpeed degrees per second) raises relRotSpeed toward 1
	/// (throwerMaxRotSpeed); otherwise it falls back to throwerInitRelRotSpeed. Letting go after a full turn
	/// throws the hammer forward and up at a speed from the spin.
	/// </summary>
	void Update() {
		HammerThrowVariables v = HammerThrowVariables.manager;
		// The thrower leaves starter on the first frame after the event has begun.
		if (step == STEP.starter && HammerThrowEvent.manager.beginEvent)
			step = STEP.turn;
		if (step != STEP.turn)
			return;

		// The mouse's angle around the rotation point's screen position, in degrees from -180 to
		// 180.
		Vector3 fromCenter = Input.mousePosition - Camera.main.WorldToScreenPoint(rotationPoint.position);
		float fingerAngle = Mathf.Atan2(fromCenter.y, fromCenter.x) * Mathf.Rad2Deg;
		// The press frame only starts accelerating. Its angle is stored, so speed is measured from
		// the next frame on.
		if (Input.GetMouseButtonDown(0))
			Accelerate();
		else if (isAccelerating && fromCenter.magnitude >= v.minFingerRotRadius)
			fingerRotSpeed = Mathf.Min(Mathf.Abs(Mathf.DeltaAngle(lastFingerAngle, fingerAngle)) / Time.deltaTime, v.maxFingerRotSpeed);
		// Finger speed is the shortest angle change per second, capped at maxFingerRotSpeed, and
		// it keeps its last value inside minFingerRotRadius. 9 degrees in a 0.02 s frame gives 450
		// per second, and going from 170 to -175 counts as 15 degrees.
		lastFingerAngle = fingerAngle;

		// Full speed is the target only while the finger is pressed and turning at least
		// minFingerRotSpeed.
		targetRelRotSpeed = (isAccelerating && fingerRotSpeed >= v.minFingerRotSpeed) ? 1 : v.throwerInitRelRotSpeed;
		// Speeding up is faster when the finger is faster: a minimum rate of 0.5 plus a
		// coefficient of 0.002 times 450 degrees per second gives 1.4 per second. Slowing down
		// uses the fixed deceleration rate.
		float rate = (targetRelRotSpeed > relRotSpeed) ? v.throwerRelRotSpeedMinIncRate + v.throwerCoefFingerRotSpeedToRotAcc * fingerRotSpeed : v.throwerRelRotSpeedDeccRate;
		relRotSpeed = Mathf.MoveTowards(relRotSpeed, targetRelRotSpeed, rate * Time.deltaTime);
		// The angle grows by the relative speed times the maximum, so 0.5 at 720 degrees per
		// second turns 360 degrees in 1 s.
		rotatedAngle += relRotSpeed * v.throwerMaxRotSpeed * Time.deltaTime;
		transform.localRotation = startRotation * Quaternion.Euler(0, turnDir * rotatedAngle, 0);
		// The gauge's x scale shows relRotSpeed directly, full at 1.
		jaugeVitesse.localScale = new Vector3(relRotSpeed, 1, 1);

		if (Input.GetMouseButtonUp(0)) {
			DoNotAccelerate();
			// Releasing before a full turn only slows the spin. After a full turn the throw leaves
			// at 45 degrees between forward and up. Because forward + up is not normalized, the
			// speed is about 1.41 times coefRotSpeedToHammerSpeed * relRotSpeed *
			// throwerMaxRotSpeed when forward is level.
			if (rotatedAngle >= 360) {
				step = STEP.throwing;
				animationThrower.Play(clipAnimThrow);
				hammer.Fly((transform.forward + Vector3.up) * (v.coefRotSpeedToHammerSpeed * relRotSpeed * v.throwerMaxRotSpeed));
			}
		}
	}

	void OnCollisionEnter (Collision col) {
	}
	
	/// <summary>
	/// Shows msg on the Message child at full alpha, and FadeOutMessage clears it 1 s later.
	/// </summary>
	private void ShowLabel(string msg) {
		transform.Find("Message").GetComponent<tk2dTextMesh>().text = msg;
		
		ColorUtility.SetRGBA(transform.Find("Message").GetComponent<tk2dTextMesh>(), 1f);
	    Invoke("FadeOutMessage", 1f);
	}
	
	void FadeOutMessage() {
		// Clears the text of the first object named Message found in the scene, if there is one.
		if (GameObject.Find("Message") != null)
			GameObject.Find("Message").GetComponent<tk2dTextMesh>().text = "";
	}
	
	public void InstantiateGFX() {
		StartCoroutine(this.Coroutine_InstantiateGFX());
	}
	
	/// <summary>
	/// Calls AddPropAt again until it returns the thrower graphics, then parents them to the
	/// thrower.
	/// </summary>
	private IEnumerator Coroutine_InstantiateGFX() {
		GameObject op = null;
		while (op == null) {
			op = GFXManager.manager.AddPropAt("OutcomeThrower", LAYER.button, Vector3.zero, Quaternion.identity);
			yield return null;
		}
		op.transform.parent = this.transform;

		yield return null;
	}
}
