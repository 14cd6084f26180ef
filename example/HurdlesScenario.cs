// Hurdles area of the start: the Hurdles110m scene (what its scene file holds) and the 110 m hurdles scenario, played
// with a finger held to sprint and a second finger tapped to jump; the start stands in for the physics engine and
// reports the runner crossing a hurdle too low, and reaching the finish line.
using System;
using System.Collections.Generic;
using UnityEngine;
using static CoreScenario;

public static class HurdlesScenario {
	/// <summary>The hurdle prop GFXManager places: a collider tagged Obstacle under Coll-Mesh-Group/Coll-Mesh.</summary>
	static GameObject HurdlePrefab(string name) {
		GameObject hurdle = Host.Prefab(name);
		GameObject collMesh = Child(Child(hurdle, "Coll-Mesh-Group"), "Coll-Mesh");
		collMesh.tag = "Obstacle";
		// A trigger collider, so the runner passes through it and the contact is reported by
		// Host.Trigger in Race.
		collMesh.AddComponent<BoxCollider>().isTrigger = true;
		return hurdle;
	}

	[SceneBuilder("Hurdles110m")]
	public static void Build() {
		HurdleEvent hurdleEvent = new GameObject("HurdleEvent").AddComponent<HurdleEvent>();
		// Ten hurdles, the first at 13.72 m and the rest 9.14 apart, put the last at 95.98 m.
		// Adding 14.02 gives 110, the z of the Arrival below.
		HurdlesVariables variables = new GameObject("HurdlesVariables").AddComponent<HurdlesVariables>();
		variables.runnerMaxSpeed = 12.5f;
		variables.jumpMaxHeight = 1.5f;
		variables.jumpDuration = 0.7f;
		variables.nHurdles = 10;
		variables.hurdleHeight = 1.067f;
		variables.offsetXPosHurdles = 13.72f;
		variables.spaceBetweenHurdles = 9.14f;
		variables.spaceBetweenLastHurdleAndArrival = 14.02f;
		hurdleEvent.eventVariables = variables;

		// the input managers come first, as the project's script order has them
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<FingerEvents>();
		managers.AddComponent<MouseEvents>();
		managers.AddComponent<AgendaManager>();
		managers.AddComponent<MoneyTable>();
		// LevelProgressionManager gets one arrow coefficient, 0.8.
		managers.AddComponent<LevelProgressionManager>().coefsOfArrow = new float[] { 0.8f };
		SoundEvents sounds = managers.AddComponent<SoundEvents>();
		sounds.clips = new AudioClip[] { new AudioClip("runnerStart"), new AudioClip("runnerRun"), new AudioClip("runnerLoop"), new AudioClip("panicBell") };
		GameObject sessionResult = new GameObject("SessionResult");
		sessionResult.SetActive(false);
		managers.AddComponent<UINGUI>().sessionResult = sessionResult.transform;
		new GameObject("ViseurBonus").AddComponent<ViseurBonus>();

		GameObject orthoCamera = OrthoCamera(false);
		new GameObject("CameraGUI").AddComponent<Camera>();

		GameObject runnerGO = new GameObject("Runner");
		Runner110Hurdles runner = runnerGO.AddComponent<Runner110Hurdles>();
		// A linear acceleration curve from (0, 0) to (1, 1). The start clip plays at double speed
		// and runFast at 1.5, and run and runFast loop.
		runner.curveAcc = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		runner.runnerStartSpeed = 0.3f;
		runner.animationRunner = Clips(runnerGO, "start", 3f, "idle", 1f, "run", 0.7f, "runFast", 0.6f, "jump", 0.8f, "hit", 1f);
		runner.animationRunner["start"].speed = 2;
		runner.animationRunner["runFast"].speed = 1.5f;
		runner.animationRunner["run"].wrapMode = WrapMode.Loop;
		runner.animationRunner["runFast"].wrapMode = WrapMode.Loop;
		runner.clipAnimStart = "start";
		runner.clipAnimStartTimeMove = 1.5f;
		runner.clipAnimIdle = "idle";
		runner.clipAnimRun = "run";
		runner.refVelocityAnimRun = 0.5f;
		runner.clipAnimRunFast = "runFast";
		runner.refVelocityAnimRunFast = 0.5f;
		runner.clipAnimJump = "jump";
		runner.clipAnimHit = "hit";
		runner.wingsGOName = "Wings";
		runner.animationWings = Clips(Child(Child(runnerGO, "WingsParent"), "Wings"), "wingsRun", 0.5f, "wingsRunFast", 0.4f);
		runner.clipAnimWingsRun = "wingsRun";
		runner.clipAnimWingsRunFast = "wingsRunFast";
		runner.trailJump = runnerGO.AddComponent<TrailRenderer>();
		runner.startDust = Child(runnerGO, "StartDust").AddComponent<ParticleEmitter>();
		runner.jaugeVitesse = Child(orthoCamera, "JaugeVitesse").transform;
		runner.tapTapFeedback = Child(orthoCamera, "TapTapFeedback").transform;
		hurdleEvent.runner = runner;

		// The runtime hurdle prefab is HurdleFalling, the name Race looks for as
		// "HurdleFalling(Clone)" after a hurdle is touched.
		hurdleEvent.hurdles = new GameObject("HurdlesManager").AddComponent<HurdlesManager>();
		hurdleEvent.hurdles.hurdlePrefab = HurdlePrefab("HurdleFalling");
		hurdleEvent.flyingCamera = new GameObject("FlyingCamera").AddComponent<HurdlesFlyingCamera>();
		hurdleEvent.flyingCamera.target = runnerGO.transform;
		HurdlesOpponent opponent = new GameObject("Opponent").AddComponent<HurdlesOpponent>();
		opponent.duration = 13;
		opponent.distance = 110;
		opponent.medalsGO = new GameObject[] { Child(opponent.gameObject, "MedalGold"), Child(opponent.gameObject, "MedalSilver") };
		opponent.speedRotMedal = 1;
		hurdleEvent.hurdlesOpponent = opponent;
		hurdleEvent.trackManager = new GameObject("Track").AddComponent<HurdlesTrackManager>();
		hurdleEvent.trackManager.trackArrival = Child(hurdleEvent.trackManager.gameObject, "Arrival").transform;
		// The arrival is at z 110 with a FinishLine trigger tagged Finish, which Race fires once
		// the runner reaches 110.
		hurdleEvent.trackManager.trackArrival.position = new Vector3(0, 0, 110);
		GameObject finish = Child(hurdleEvent.trackManager.trackArrival.gameObject, "FinishLine");
		finish.tag = "Finish";
		finish.AddComponent<BoxCollider>().isTrigger = true;

		GameObject mainCamera = new GameObject("MainCamera");
		mainCamera.AddComponent<Camera>();
		mainCamera.transform.position = new Vector3(3, 4, -12);
		hurdleEvent.cameraFollowingRunner = mainCamera.AddComponent<HurdlesCameraFollowsTarget>();
		hurdleEvent.cameraFollowingRunner.target = runnerGO.transform;
		hurdleEvent.cameraFollowingRunner.distanceAhead = 1;

		// GlobalMedia gets a second hurdle prefab, "hurdle", built the same way with its tagged
		// trigger.
		GlobalMedia(HurdlePrefab("hurdle"), Host.Prefab("prop_sparks"));
		Media();
	}

	public static Runner110Hurdles Runner { get { return HurdleEvent.manager.runner; } }

	/// <summary>The hurdles on the track (the Hurdle on each Coll-Mesh), in order of distance.</summary>
	public static List<Hurdle> Hurdles() {
		// The hurdles are sorted by z so that index 0 is the first met on the track.
		List<Hurdle> hurdles = new List<Hurdle>(UnityEngine.Object.FindObjectsOfType<Hurdle>());
		hurdles.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
		return hurdles;
	}

	public static void Press(int finger) {
		// Both fingers touch the same point (240, 160); only the finger id and the phase differ.
		Host.Touch(finger, TouchPhase.Began, new Vector2(240, 160));
	}

	public static void Lift(int finger) {
		Host.Touch(finger, TouchPhase.Ended, new Vector2(240, 160));
	}

	/// <summary>
	/// Runs the race as the player and the physics engine: finger 0 held from the start, finger 1 tapped when the next
	/// hurdle is jumpLead metres ahead (no tap for the hurdle at index noJumpAt); a runner crossing a hurdle lower
	/// than its height touches it, and the finish line is touched at 110 m. Runs until the event is over.
	/// </summary>
	public static void Race(float jumpLead, int noJumpAt = -1) {
		// The hurdles are collected once, before the race, and next walks through them in order.
		List<Hurdle> hurdles = Hurdles();
		float height = HurdleEvent.manager.eventVariables.hurdleHeight;
		Press(0);
		int next = 0;
		bool finished = false;
		// Runs at most 2000 frames, or until the event reports itself stopped.
		for (int frame = 0; frame < 2000 && !HurdleEvent.manager.isStopped; frame++) {
			Transform runner = Runner.transform;
			// z is read before the Step. Each threshold is detected by the runner crossing it
			// between frames, so it fires only once.
			float z = runner.position.z;
			Host.Step();
			// Frames where the runner component is disabled do no jump or contact checks.
			if (!Runner.enabled)
				continue;
			if (next < hurdles.Count) {
				float hurdleZ = hurdles[next].transform.position.z;
				// Taps finger 1 when the runner crosses jumpLead before the hurdle. With 2.6 and
				// the first hurdle at 13.72, the tap comes at 11.12 m. The tap is a Began, one
				// frame, then an Ended.
				if (next != noJumpAt && z < hurdleZ - jumpLead && runner.position.z >= hurdleZ - jumpLead) {
					Press(1);
					Host.Step();
					Lift(1);
				}
				if (z < hurdleZ && runner.position.z >= hurdleZ) {
					// Crossing below hurdleHeight (1.067) counts as touching the hurdle. The
					// trigger is sent, one frame runs, and then a falling copy is looked for.
					if (runner.position.y < height) {
						Console.WriteLine("  physics: the runner touches hurdle " + (next + 1) + " at " + runner.position.y.ToString("F2") + " m high");
						Host.Trigger(runner.gameObject, hurdles[next].gameObject);
						Host.Step();
						GameObject copy = GameObject.Find("HurdleFalling(Clone)");
						if (copy != null)
							Console.WriteLine("  a copy of the hurdle tips over from " + copy.transform.position);
					}
					else
						Console.WriteLine("  hurdle " + (next + 1) + " cleared at " + runner.position.y.ToString("F2") + " m high, " + Time.timeSinceLevelLoad.ToString("F2") + " s");
					// next advances whether the hurdle was cleared or touched.
					next++;
				}
			}
			// The finish trigger is sent only once, on the first frame at or past 110.
			if (!finished && runner.position.z >= 110) {
				finished = true;
				Console.WriteLine("  physics: the runner reaches the finish line");
				Host.Trigger(runner.gameObject, HurdleEvent.manager.trackManager.trackArrival.Find("FinishLine").gameObject);
			}
		}
		Lift(0);
		Host.Step();
	}

	[Scenario("hurdles", "110 m hurdles: sprint, jumps, finish and time as the result; then a race with no jump at a hurdle")]
	public static void Run() {
		// Host.echo is on only around the races.
		Host.echo = false;
		CoreScenario.StartSingleEvent("Hurdles110m");
		Console.WriteLine("Hurdles110m started: " + Hurdles().Count + " hurdles at " + string.Join(", ", Hurdles().ConvertAll(h => h.transform.position.z.ToString("F2"))));
		Host.echo = true;
		Race(2.6f);
		Host.echo = false;
		Console.WriteLine("race over: finished " + Runner.runnerHasFinished + ", opponent at " + HurdleEvent.manager.hurdlesOpponent.transform.position.z.ToString("F1") + " m");
		EventResultsScreen screen = CoreScenario.ResultScreen();
		Console.WriteLine("result screen: performance " + screen.result.performance.ToString("F2") + " s, objective " + screen.result.objective + " s, reached " + screen.result.success + ", medal " + screen.result.medal);

		Console.WriteLine("second race, no jump at the third hurdle:");
		// The second race skips the jump at index 2, the third hurdle.
		CoreScenario.StartSingleEvent("Hurdles110m");
		Host.echo = true;
		Race(2.6f, 2);
		Host.echo = false;
		Console.WriteLine("race over: runner stopped at " + Runner.transform.position.z.ToString("F1") + " m, finished " + Runner.runnerHasFinished);
		screen = CoreScenario.ResultScreen();
		Console.WriteLine("result screen: performance " + screen.result.performance.ToString("F2") + " s, reached " + screen.result.success);
	}
}
