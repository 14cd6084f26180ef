/*
 * Drives the football. Init spawns the ball's graphics and sets up its shadow; the ball stays
 * hidden until the flying intro ends when its parent's name contains flying. FixedUpdate keeps the
 * body awake, adds extra gravity except in the 0.4 s after a ground hit, and grows the ball toward
 * the booster scale. The booster coroutine sets that scale, starts the booster particles and stops
 * the growth after ballTimeReset seconds. Ground collisions replay the bound animation and damp
 * fast bounces, and ResetBall puts the ball back at a random x after a delay.
 */
using UnityEngine;
using System.Collections;

public partial class FootballBall : MonoBehaviour {
	private float boosterCoef1;
	private bool boosterCoef1SetupOK;
	public float coefSizeBooster;

	public Projector shadow;
	
	bool hasBeenInitiated = false;
	
	private GameObject ballGfxGO;

    private float lastTimeHitGround;

	void Awake() {
	}

	internal void ResetBall(float duration, float ampX) {
		// Schedules ResetBallInvoke by name, duration seconds from now.
		Invoke("ResetBallInvoke", duration);
	}
	
	private void ResetBallInvoke() {
		rigidbody.useGravity = true;
		rigidbody.velocity = new Vector3(0, 0, 0);
		// x is spread evenly over plus or minus ballStartPosXAmp, scaled by the resolution
		// coefficient. Amplitude 2, coefficient 1 and Random.value 0.75 give 2 * (-1 + 1.5) = 1.
		float x = FootballVariables.manager.ballStartPosXAmp * tk2dViewportManager.GetMultResCoef().x * (-1 + 2 * Random.value);
		this.transform.localPosition = new Vector3(x,
		                                         FootballVariables.manager.ballStartPosY,
		                                         0);
		this.transform.localEulerAngles = new Vector3(-40, 0, 0);
	}

	public void BallVanish() {
		Hide();
	}
	
	public void Init() {
		boosterCoef1SetupOK = false;
		boosterCoef1 = 1;

		InstantiateGFX();
		Hide();
		
		// Shows the ball 0.1 s after the perspective manager's flying duration, so that it appears
		// after the intro.
		if (transform.parent.name.Contains("flying"))
			Invoke("Show", FootballEvent.manager.perspectiveManager.durationFlying + 0.1f);
		else
			Show();
	}
	
	void Update() {

	}
	
	void FixedUpdate () {
        // Nothing runs while the fixed step is zero.
        if (Time.fixedDeltaTime == 0) return;

        if (rigidbody.IsSleeping()) {
            rigidbody.WakeUp();
		}
		// Applies gravity again as an acceleration, on top of any built-in gravity, except for 0.4
		// s after each ground hit.
		if (Time.time > lastTimeHitGround + 0.4f) {
			rigidbody.AddForce (Physics.gravity, ForceMode.Acceleration);
		}
		//scale object (ball) 
		if (boosterCoef1SetupOK && transform.localScale.x < boosterCoef1) {
			// Growth is linear: coefSizeBooster 2 with a 0.02 s step adds 0.04 per step. Once the
			// scale passes the target, or while no booster is on, it snaps to boosterCoef1, which
			// Init sets to 1 and a booster raises.
			transform.localScale += Vector3.one * coefSizeBooster * Time.fixedDeltaTime;
		}
		else {
			transform.localScale = Vector3.one * boosterCoef1;
		}
	}
	
	public void InstantiateGFX() {
		StartCoroutine(this.Coroutine_InstantiateGFX());
	}
	
	public void InstantiateBooster() {
		StartCoroutine(this.Coroutine_InstantiateBooster());
	}
	
	/// <summary>
	/// Calls AddProp again each frame until it returns an object. It then sets the shadow projector
	/// up on the ball's layer and marks the ball as initiated.
	/// </summary>
	private IEnumerator Coroutine_InstantiateGFX() {
		while (this.ballGfxGO == null) {
			this.ballGfxGO = GFXManager.manager.AddProp(
				"FootballBall",
				PARENT.game3D,
				new Vector3(0f, 0f, 0.4f),
				Quaternion.identity,
				Vector3.one,
				transform,
				false
			);
			
			yield return null;
		}
		
		// initialize shadow on ball
		shadow.orthographicSize = 0.45f;
		LayerUtility.SetLayer(shadow.gameObject, LayerUtility.GetLayer( this.gameObject ));
		shadow.farClipPlane = 4;
		shadow.transform.localEulerAngles = new Vector3(90, 0, 0);
		shadow.transform.localPosition = new Vector3(0, 0, -0.2f);
		
		hasBeenInitiated = true;
	}

	// display sparklings when have collected 3 coins
	private IEnumerator Coroutine_InstantiateBooster() {
		// Waits for the graphics, because the booster effect lives on their FX_Ball.
		while (ballGfxGO == null) {
			yield return null;
		}
	
		boosterCoef1SetupOK = true;
		boosterCoef1 = FootballVariables.manager.booster1Coef1;

		GameObject boosterGFXGO = this.ballGfxGO.GetComponent<FX_Ball>().boosterGFXGO;
		boosterGFXGO.SetActive(true);
	
		foreach (ParticleEmitter pe in boosterGFXGO.GetComponentsInChildren<ParticleEmitter>()) {
			pe.emit = true;
			// Each emitter's minimum emission becomes 30 to 70 percent of its maximum. The energy
			// range moves up so that the old maximum becomes the minimum and the width is kept: 1
			// to 3 becomes 3 to 5.
			pe.minEmission = Random.Range(pe.maxEmission * 0.3f, pe.maxEmission * 0.7f);
			float minEnergy = pe.maxEnergy;
			float maxEnergy = minEnergy + (minEnergy - pe.minEnergy);
			pe.minEnergy = minEnergy;
			pe.maxEnergy = maxEnergy;
			pe.Emit();
		}
		
		// After ballTimeReset seconds the growth stops, while the scale stays at boosterCoef1.
		yield return new WaitForSeconds(FootballVariables.manager.ballTimeReset);
		boosterCoef1SetupOK = false;
	}
	
	void OnCollisionEnter (Collision col) {
		if (col.collider.CompareTag("Ground")) {
			if (Time.timeScale > 0)
				SoundEffectsManager.manager.BallHitsFloor();

			lastTimeHitGround = Time.time;
			
			// Stopping the clip first makes the bound clip restart from its beginning on every
			// hit.
			this.ballGfxGO.GetComponent<Animation>().Stop("bound");
			this.ballGfxGO.GetComponent<Animation>().Play("bound");
			// Only a squared speed above 1 loses 15 percent of its velocity, so slow contacts are
			// not damped.
			if (rigidbody.velocity.sqrMagnitude > 1)
				rigidbody.velocity *= 0.85f;
		}
	}
}
