// Hammer area of the start: the HammerThrow scene (what its scene file holds) and the hammer scenario. The start plays
// the finger held down and turned around the thrower's rotation point, lets go when the thrower faces the chosen
// direction, and stands in for the physics engine where the hammer meets the ground.
using System;
using UnityEngine;
using static CoreScenario;

public static class HammerScenario {
	[SceneBuilder("HammerThrow")]
	public static void Build() {
		// Hammer prefab with a nested cache chain ending in fx_rayon, and a Booster holding a
		// spark emitter that FX_Hammer receives as boosterGFX.
		GameObject hammerPrefab = Host.Prefab("hammer");
		Child(Child(Child(Child(Child(hammerPrefab, "Cache"), "prop_hammer"), "pCube34"), "pCube34Shape"), "fx_rayon");
		GameObject booster = Child(hammerPrefab, "Booster");
		Child(booster, "Sparks").AddComponent<ParticleEmitter>().minEnergy = 1;
		hammerPrefab.AddComponent<FX_Hammer>().boosterGFX = booster;
		GlobalMedia(hammerPrefab, Host.Prefab("OutcomeThrower"), Host.Prefab("TrailFootball"), Host.Prefab("prop_sparks"), Host.Prefab("DeflatedFrogHurdles"));

		// The finger in SpinAndRelease turns 360 per second on an 80 px circle. That sits between
		// minFingerRotSpeed 90 and maxFingerRotSpeed 720 and beyond minFingerRotRadius 20.
		// fieldAngle 40 bounds the field the second throw aims outside of.
		HammerThrowVariables v = new GameObject("HammerThrowVariables").AddComponent<HammerThrowVariables>();
		v.booster1Coef1 = 1.5f;
		v.booster1Coef2 = 1;
		v.throwerMaxRotSpeed = 720;
		v.throwerInitRelRotSpeed = 0.1f;
		v.throwerRelRotSpeedDeccRate = 0.5f;
		v.throwerRelRotSpeedMinIncRate = 0.1f;
		v.throwerCoefFingerRotSpeedToRotAcc = 0.001f;
		v.minFingerRotRadius = 20;
		v.minFingerRotSpeed = 90;
		v.maxFingerRotSpeed = 720;
		v.coefRotSpeedToHammerSpeed = 0.025f;
		v.fieldAngle = 40;
		v.maxYDistWithHammer = 20;

		GameObject orthoCamera = OrthoCamera(true);
		// The follow camera finds its target by the name "HammerThrower", the name given to the
		// thrower object below.
		HammerThrowCameraFollowsTarget cameraFollow = MainCamera(0, 3, -12).gameObject.AddComponent<HammerThrowCameraFollowsTarget>();
		cameraFollow.targetName = "HammerThrower";

		GameObject hurdlesGO = new GameObject("HurdlesManager");
		hurdlesGO.AddComponent<HurdlesManager>();
		GameObject mark = Child(hurdlesGO, "xGround_100cm");
		Child(Child(mark, "x100Im-ground-4Cliche-1-Cache"), "PropMole");
		mark.SetActive(false);
		new GameObject("hammer_orientation").AddComponent<HammerThrowHammerOrientation>();
		// The emitter is named "Sweat", the name given to the thrower as sweatParticlesParentName.
		// SpinAndRelease prints its particle count.
		new GameObject("Sweat").AddComponent<ParticleEmitter>().minEmission = 5;
		GameObject ground = new GameObject("Ground");
		ground.tag = "Ground";
		// A 400 by 400 ground tagged Ground, the object FlyUntilLanding reports the hammer
		// colliding with.
		ground.AddComponent<BoxCollider>().size = new Vector3(400, 0.1f, 400);

		GameObject eventGO = new GameObject("HammerThrowEvent");
		HammerThrowEvent hammerEvent = eventGO.AddComponent<HammerThrowEvent>();
		hammerEvent.boosterAnnounceThreshold = 50;
		hammerEvent.field = Child(eventGO, "Field").AddComponent<HammerThrowerFieldManager>();

		GameObject throwerGO = new GameObject("HammerThrower");
		Animation animation = Clips(throwerGO, "runStart", 1f, "turn1", 1f, "turn2", 1f, "throw", 1f, "sleep", 1f, "shakeThrower", 1f);
		HammerThrower thrower = throwerGO.AddComponent<HammerThrower>();
		thrower.animationThrower = animation;
		thrower.clipAnimStart = "runStart";
		thrower.clipAnimTurn1 = "turn1";
		thrower.clipAnimTurn2 = "turn2";
		thrower.clipAnimThrow = "throw";
		thrower.clipAnimSleep = "sleep";
		thrower.turnDir = 1;
		thrower.sweatParticlesParentName = "Sweat";
		thrower.cameraFollow = cameraFollow;
		// The finger circles the screen point of this RotationPoint, 1 unit above the thrower.
		thrower.rotationPoint = Child(throwerGO, "RotationPoint", 0, 1).transform;
		thrower.startPosTransf = new GameObject("StartPos").transform;
		thrower.startPosTransf.position = new Vector3(0, 0, -1);
		thrower.endPosTransf = new GameObject("EndPos").transform;
		thrower.endPosTransf.position = new Vector3(0, 0, 1);
		thrower.jaugeVitesse = Child(orthoCamera, "JaugeVitesse").transform;
		hammerEvent.hammerThrower = thrower;

		// The hammer starts as a kinematic child 1.5 in front of the thrower.
		GameObject hammerGO = Child(throwerGO, "Hammer", 0, 1, 1.5f);
		hammerGO.AddComponent<SphereCollider>();
		hammerGO.AddComponent<Rigidbody>().isKinematic = true;
		HammerThrowerHammer hammer = hammerGO.AddComponent<HammerThrowerHammer>();
		hammer.animationHammer = Clips(hammerGO, "oscillate", 1f, "hit", 0.5f);
		hammer.clipAnimOscillate = "oscillate";
		hammer.clipAnimHit = "hit";
		hammerEvent.hammer = thrower.hammer = hammer;
		Media();
	}

	static HammerThrower Thrower { get { return HammerThrower.manager; } }

	/// <summary>
	/// Turns the finger around the rotation point (80 px away, one turn a second) for spinSeconds, then keeps turning
	/// it until the thrower will face releaseAngle (degrees from the field's axis) on the next frame, and lets go.
	/// </summary>
	public static void SpinAndRelease(float spinSeconds, float releaseAngle) {
		// delta holds the thrower's yaw change over the last frame and is used to predict where it
		// will face on the next one.
		float fingerAngle = 0, lastAngle = Thrower.transform.eulerAngles.y, delta = 0;
		for (int frame = 0; frame < 600; frame++) {
			Vector3 center = Camera.main.WorldToScreenPoint(Thrower.rotationPoint.position);
			// Each frame adds 360 times frameDeltaTime degrees, one turn per second whatever the
			// frame length.
			fingerAngle += 360 * Host.frameDeltaTime;
			Host.MouseMove(center + 80 * new Vector3(Mathf.Cos(fingerAngle * Mathf.Deg2Rad), Mathf.Sin(fingerAngle * Mathf.Deg2Rad), 0));
			// The finger is moved onto the circle before it is pressed, so the press begins on the
			// circle.
			if (frame == 0)
				Host.MouseDown(0);
			float angle = Thrower.transform.eulerAngles.y;
			// Lets go once spinSeconds have passed and the predicted facing (angle + delta) is
			// within half a frame's turn plus 0.5° of releaseAngle. Turning 12° a frame, that
			// window is 6.5°. DeltaAngle wraps, so 355 and 0 count as 5 apart.
			if (frame * Host.frameDeltaTime >= spinSeconds && Mathf.Abs(Mathf.DeltaAngle(angle + delta, releaseAngle)) <= delta / 2 + 0.5f) {
				Host.MouseUp(0);
				// One more frame runs after the finger is lifted so the release is seen before
				// returning.
				Host.Step();
				return;
			}
			Host.Step();
			delta = Mathf.DeltaAngle(angle, Thrower.transform.eulerAngles.y);
			if (frame % 10 == 0)
				Console.WriteLine("  t " + Time.time.ToString("F1") + " s: " + Thrower.step + ", spin " + Thrower.jaugeVitesse.localScale.x.ToString("F2") + " of max, facing "
					+ Thrower.transform.eulerAngles.y.ToString("F0") + " deg, sweat particles " + GameObject.Find("Sweat").GetComponent<ParticleEmitter>().particleCount);
		}
	}

	/// <summary>The physics engine's part after the throw: the hammer flies until it meets the ground, which is reported as a collision.</summary>
	public static void FlyUntilLanding() {
		Transform hammer = Thrower.hammer.transform;
		Console.WriteLine("  thrown: " + Thrower.step + ", hammer velocity " + hammer.GetComponent<Rigidbody>().velocity);
		// The hammer flies until it is at or below y 0 while still falling. It is then made
		// kinematic so it stays where it landed, and the ground collision is reported.
		Host.RunUntil(() => hammer.position.y <= 0 && hammer.GetComponent<Rigidbody>().velocity.y < 0, 1000);
		hammer.GetComponent<Rigidbody>().isKinematic = true;
		Host.Collide(hammer.gameObject, GameObject.Find("Ground"));
		Console.WriteLine("  landed at (" + hammer.position.x.ToString("F1") + ", " + hammer.position.z.ToString("F1") + "), t " + Time.time.ToString("F1") + " s: " + Thrower.step);
	}

	static void PrintEnd() {
		// Waits for the result screen for at most 100 of RunUntil's steps.
		Host.RunUntil(() => CoreScenario.ResultScreen() != null, 100);
		AthleticEventsSetup.Result r = CoreScenario.ResultScreen().result;
		Console.WriteLine("  result screen at t " + Time.time.ToString("F2") + " s: performance "
			+ r.performance.ToString("F2") + " m, objective " + r.objective + ", reached " + r.success + ", record " + r.recordBeaten + ", points " + r.objectivePts + " + first time " + r.objectiveFirstTimePts
			+ ", medal " + r.medal);
	}

	[Scenario("hammer", "hammer throw: spin, throw into the field, landing and result; then a throw outside the field")]
	public static void Run() {
		CoreScenario.StartSingleEvent("HammerThrow", 1);
		Console.WriteLine("HammerThrow level 1: objective " + GameManager.manager.listChainEvents[0].listObjectiveSetups[0].objective + " m, field angle " + HammerThrowVariables.manager.fieldAngle + " deg");
		Console.WriteLine("the finger turns around the thrower for 3 s, and lets go facing the field:");
		// The first throw lets go facing 0°, on the field's axis and inside its 40° angle. The
		// replay faces 90°.
		SpinAndRelease(3, 0);
		FlyUntilLanding();
		PrintEnd();
		Console.WriteLine("replay: the finger lets go facing 90 deg, outside the field:");
		CoreScenario.Replay();
		SpinAndRelease(3, 90);
		FlyUntilLanding();
		PrintEnd();
	}
}
