/*
 * The hammer. Awake freezes its oscillation clip a third of the way through and spawns the hammer
 * graphics and a trail, then the booster effect. Fly detaches the hammer from the thrower, makes
 * its body dynamic with the throw velocity and reveals a ground marker; FixedUpdate then moves
 * that marker's mole prop under the hammer's effect point on the next physics step. On the first
 * ground hit while the thrower is throwing, it measures the distance, checks whether the landing
 * lies inside the field sector and reports the result to the event.
 */
using UnityEngine;
using System.Collections;

public class HammerThrowerHammer : MonoBehaviour {
	public Animation animationHammer;
	public string clipAnimOscillate;
	public string clipAnimHit;
	
	public string hammerParentName;
	private Quaternion startRotation;
	
	HammerThrowHammerOrientation hammerOrientation;
	
	public string BouletName;
	public TrailRenderer trail;
	
	private float performance;
	
	private Transform boulet;

	void Awake () {
		startRotation = transform.localRotation;
		
		// normalizedTime 0.33 at speed 0 holds the clip on the pose a third of the way through.
		animationHammer[clipAnimOscillate].normalizedTime = 0.33f;
		animationHammer.Play(clipAnimOscillate);
		animationHammer[clipAnimOscillate].speed = 0;
		
		hammerOrientation = GameObject.Find("hammer_orientation").GetComponent<HammerThrowHammerOrientation>();

		this.InstantiateGFX();
	}
	
	public void Init() {
		InstantiateBooster();
	}
	
	/// <summary>
	/// Stays true until Fly, so that FixedUpdate places the mole once per throw.
	/// </summary>
	private bool moleHasBeenPositioned = true;
	private GameObject moleAndHoleGO;
	
	public void Fly(Vector3 velocity) {
		// The child's name is xGround_ followed by FormatMoney(100) without its last character,
		// then cm. xGround_0cm is the fallback and must exist.
		BouletName = "xGround_" + Formatting.FormatMoney(100).Substring(0, Formatting.FormatMoney(100).Length - 1) + "cm";
		boulet = HurdlesManager.manager.transform.Find(BouletName);
		if (boulet == null)
			boulet = HurdlesManager.manager.transform.Find("xGround_0cm");
		
		boulet.gameObject.SetActive(true);
		
		// The mole object must exist at this path under the marker, or the next line throws.
		moleAndHoleGO = GameObject.Find(boulet.name + "/x100Im-ground-4Cliche-1-Cache/PropMole/");
		moleAndHoleGO.transform.parent = boulet;
		moleAndHoleGO.SetActive(true);
		
		moleHasBeenPositioned = false;
		// Unparenting before the body turns dynamic lets it move in world space from where it is,
		// with the given velocity.
		transform.parent = null;
		rigidbody.isKinematic = false;
		rigidbody.velocity = velocity;
	}

	private GameObject hammerGfxGO;

	void FixedUpdate() {
		if (!moleHasBeenPositioned) {
			// Waits until the graphics exist before placing the mole.
			if (hammerGfxGO == null) return;
			moleHasBeenPositioned = true;
			// The mole takes the x and z of the fx_rayon point at a fixed height of 75.
			moleAndHoleGO.transform.position = new Vector3(hammerGfxGO.transform.Find("Cache/prop_hammer/pCube34").transform.Find("pCube34Shape/fx_rayon").transform.position.x,
		                                               75,
		                                               hammerGfxGO.transform.Find("Cache/prop_hammer/pCube34").transform.Find("pCube34Shape/fx_rayon").transform.position.z)
		             		;
		}
    }
	
	public void InstantiateGFX() {
		StartCoroutine(this.Coroutine_InstantiateGFX());
	}
	
	/// <summary>
	/// Calls again each frame until the hammer graphics exist, then does the same for the trail.
	/// The booster glow stays hidden until the booster coroutine decides.
	/// </summary>
	private IEnumerator Coroutine_InstantiateGFX() {
		GameObject op = null;
		while (op == null) {
			op = GFXManager.manager.AddPropAt(
				"hammer",
				LAYER.gfx3D,
				new Vector3(0f, -4.98f, 3.19f),
				Quaternion.identity,
				Vector3.one,
				this.transform,
				true);
			
			yield return null;
		}
		hammerGfxGO = op;
		
		op.GetComponent<FX_Hammer>().boosterGFX.SetActive(false);

		op = null;
		while (op == null) {
			op = GFXManager.manager.AddTrailAt("TrailFootball", LAYER.gfx3D, this.transform, true);
			yield return null;
		}
		
		StopCoroutine(this.Coroutine_InstantiateBooster());
		
		StartCoroutine(this.Coroutine_InstantiateBooster());
	}
	
	public void InstantiateBooster() {
		// Before the graphics exist nothing starts here, and Coroutine_InstantiateGFX starts the
		// booster once they arrive.
		if (hammerGfxGO != null)
			StartCoroutine(this.Coroutine_InstantiateBooster());
	}
	
	// display sparklings when have collected 3 coins
	private IEnumerator Coroutine_InstantiateBooster() {
		GameObject boosterGFX = this.hammerGfxGO.GetComponent<FX_Hammer>().boosterGFX;

		// The glow shows only when performance reaches boosterAnnounceThreshold, and performance
		// stays 0 until a landing sets it. While boosterGFX is inactive, GetComponentsInChildren
		// skips its emitters, so none of them are changed.
		if (performance >= HammerThrowEvent.manager.boosterAnnounceThreshold)
			boosterGFX.SetActive(true);
		
		foreach (ParticleEmitter pe in boosterGFX.GetComponentsInChildren<ParticleEmitter> ()) {
			pe.emit = true;
			// The minimum emission becomes 30 to 70 percent of the maximum, and the energy range
			// moves up by its own width: 1 to 3 becomes 3 to 5.
			pe.minEmission = Random.Range(pe.maxEmission * 0.3f, pe.maxEmission * 0.7f);
			float minEnergy = pe.maxEnergy;
			float maxEnergy = minEnergy + (minEnergy - pe.minEnergy);
			pe.minEnergy = minEnergy;
			pe.maxEnergy = maxEnergy;
			pe.Emit();
		}
		
		yield return null;
	}
	
	void ActionIsOver() {
		InvokeRepeating("Action", 0, 0.2f);
	}
	
	void InstantiateDeflatedFrog() {
		// Placed at 98 percent of this position, which moves the prop slightly toward the world
		// origin.
		GFXManager.manager.AddPropAt("DeflatedFrogHurdles",
						   			 LAYER.gfx3D,
						   			 0.98f * gameObject.transform.position,
						   			 Quaternion.identity);
	}

	/// <summary>
	/// The first ground hit after the throw ends it. The distance is measured on the ground from the rotation
	/// point; a landing outside fieldAngle around the field's axis (start to end position) fails the throw.
	/// </summary>
	void OnCollisionEnter (Collision col) {
		HammerThrower thrower = HammerThrower.manager;
		// Other contacts, and any hit outside the throwing step, are ignored. The step change
		// below means this runs once per throw.
		if (thrower.step != HammerThrower.STEP.throwing || !col.collider.CompareTag("Ground"))
			return;
		Vector3 landing = transform.position - thrower.rotationPoint.position;
		Vector3 axis = thrower.endPosTransf.position - thrower.startPosTransf.position;
		// Both vectors are flattened, so height plays no part in the angle or the distance.
		landing.y = axis.y = 0;
		// The sector is centred on the axis: fieldAngle 40 accepts landings up to 20 degrees
		// either side, so a landing 25 degrees off scores 0 and fails.
		bool inField = Vector3.Angle(axis, landing) <= HammerThrowVariables.manager.fieldAngle / 2;
		performance = inField ? landing.magnitude : 0;
		thrower.step = inField ? HammerThrower.STEP.hammerHit : HammerThrower.STEP.failed;
		animationHammer.Play(clipAnimHit);
		// Success needs a landing inside the sector and a distance at or above the objective. The
		// record needs a distance above persoRecord, so the 0 from an out-of-field landing beats
		// no positive record.
		HammerThrowEvent.manager.result.Set(performance, inField && performance >= HammerThrowEvent.manager.objective);
		HammerThrowEvent.manager.result.recordBeaten = performance > HammerThrowEvent.manager.persoRecord;
		HammerThrowEvent.manager.ActionIsOver();
	}
}
