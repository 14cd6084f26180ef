// Javelin area of the start: the JavelinThrow scene (what its scene file holds) and the javelin scenario, played with
// a finger held from the start to the release and a second finger tapping the run-up; the start moves the gauge's
// marker (its clip, art) and stands in for the physics engine at the landing.
using System;
using UnityEngine;
using static CoreScenario;

public static class JavelinScenario {
	/// <summary>A media prefab holding one named part, as the loaded packages do.</summary>
	static GameObject Prefab(string name, string part) {
		GameObject prefab = Host.Prefab(name);
		Child(prefab, part);
		return prefab;
	}

	[SceneBuilder("JavelinThrow")]
	public static void Build() {
		JavelinThrowEvent javelinEvent = new GameObject("JavelinThrowEvent").AddComponent<JavelinThrowEvent>();
		new GameObject("TouchesManager").AddComponent<TouchesManager>();
		JavelinVariables variables = new GameObject("JavelinVariables").AddComponent<JavelinVariables>();
		variables.throwerStartVelocity = 2;
		variables.throwerRunVelocity = 8;
		variables.minJavelinAngle = 20;
		variables.maxJavelinAngle = 50;
		variables.minJavelinSpeed = 15;
		variables.maxJavelinSpeed = 28;
		variables.minTapFrequencyToAccelerate = 2;
		variables.jumpMin_pxPerSec = 1;
		variables.jumpMax_pxPerSec = 10;
		variables.boosterScale = 2;

		javelinEvent.rotatingPoint = new GameObject("RotatingPoint").transform;
		// the run clip moves the rig, the start, throw and reaction clips play on the thrower's object
		GameObject runRig = new GameObject("ThrowerRunRig");
		Clips(runRig, "run", 1f);
		GameObject throwerGO = Child(runRig, "JavelinThrower");
		Clips(throwerGO, "start", 1f, "throw", 0.8f, "reaction", 1f);
		JavelinThrower thrower = throwerGO.AddComponent<JavelinThrower>();
		thrower.clipAnimStart = "start";
		thrower.refVelocityAnimStart = 200;
		thrower.clipAnimRun = "run";
		thrower.refVelocityAnimRun = 400;
		thrower.clipAnimThrow = "throw";
		thrower.clipAnimReaction = "reaction";
		thrower.javelinParentName = "Hand_R";
		thrower.distToRunStart = 0;
		thrower.distToRun = 20;
		thrower.minDurationCameraStaysOnJavelin = 1;
		javelinEvent.thrower = thrower;

		GameObject javelinGO = new GameObject("Javelin");
		javelinEvent.javelin = thrower.javelin = javelinGO.AddComponent<Javelin>();
		javelinEvent.javelin.trailRenderer = javelinGO.AddComponent<TrailRenderer>();
		GameObject chickenGO = new GameObject("JavelinChicken");
		javelinEvent.chicken = chickenGO.AddComponent<JavelinChicken>();
		javelinEvent.chicken.plumes = Child(chickenGO, "Plumes").AddComponent<ParticleEmitter>();

		GameObject environmentGO = new GameObject("Environment");
		javelinEvent.environment = environmentGO.AddComponent<JavelinEnvironmentManager>();
		JavelinThrowerFieldManager field = Child(environmentGO, "Field").AddComponent<JavelinThrowerFieldManager>();
		field.nQuadsPerSegment = 2;
		field.minNSegments = 4;
		field.maxNSegments = 20;
		field.startRadius = 30;
		field.deltaRadius = 20;
		field.nCircles = 3;
		field.lineThickness = 0.3f;
		field.borderLineElmtLength = 10;
		field.lineMaterial = new Material((Shader)null);
		javelinEvent.field = field;
		javelinEvent.objectsRecyclerManager = new GameObject("ObjectsRecycler").AddComponent<ObjectRecyclerManagement>();
		GameObject ground = new GameObject("Ground");
		ground.tag = "Ground";
		ground.AddComponent<BoxCollider>().isTrigger = true;

		GameObject cameraGO = new GameObject("MainCamera");
		cameraGO.AddComponent<Camera>();
		cameraGO.transform.position = new Vector3(3, 3, -10);
		thrower.cameraFollowsTarget = cameraGO.AddComponent<JavelinCameraFollowsTarget>();
		thrower.cameraFollowsTarget.laneSide = 3;
		thrower.cameraFollowsTarget.distanceAwayFromJavelin = 10;
		GameObject background = new GameObject("Camera_Background");
		background.AddComponent<Camera>();
		background.AddComponent<JavelinBackgroundControler>();

		GlobalMedia();

		GameObject throwerPrefab = Prefab("Prefab_Thrower", "Thrower");
		GameObject throwerModel = throwerPrefab.transform.Find("Thrower").gameObject;
		Clips(throwerModel, "All", 5f);
		Child(throwerModel, "Hand_R").transform.localPosition = new Vector3(0, 1.8f, 0.2f);
		GameObject chickenPrefab = Prefab("Prefab_Chicken", "Chicken");
		Clips(chickenPrefab.transform.Find("Chicken").gameObject, "run", 1f);
		chickenPrefab.transform.Find("Chicken").gameObject.AddComponent<MeshRenderer>();
		GameObject hudPrefab = Prefab("Screen_Screen_HUD", "GFX_Top_Gauge_Throw");
		GameObject gauge = hudPrefab.transform.Find("GFX_Top_Gauge_Throw").gameObject;
		Child(gauge, "Purple");
		Child(gauge, "Score").AddComponent<TextMesh>();
		Media(throwerPrefab, chickenPrefab, Prefab("Prefab_Javelin", "Javelin_GFX"), Host.Prefab("Prefab_Booster1"), Host.Prefab("Prefab_Booster2"),
			Host.Prefab("Prefab_FencesFlags"), Host.Prefab("Prefab_DistancesJavelin"), hudPrefab);
	}

	public static JavelinThrower Thrower { get { return JavelinThrower.manager; } }

	public static void Touch(int finger, TouchPhase phase) {
		Host.Touch(finger, phase, new Vector2(240, 160));
	}

	/// <summary>The gauge's marker; its height (times 5) is the gauge velocity that sets the angle.</summary>
	public static Transform GaugeMarker() {
		return AthleticEvent.manager.gaugeLayout.gaugeGO.transform.Find("Purple");
	}

	/// <summary>Finger 0 down to start and held; then finger 1 taps tapsPerSecond until the run is over.</summary>
	public static void StartAndRun(int tapsPerSecond) {
		Touch(0, TouchPhase.Began);
		Host.RunUntil(() => Thrower.step == JavelinThrower.STEP.run, 300);
		int period = Mathf.Max(2, Mathf.RoundToInt(30f / tapsPerSecond));
		for (int frame = 0; Thrower.step == JavelinThrower.STEP.run && frame < 3000; frame++) {
			if (frame % period == 0)
				Touch(1, TouchPhase.Began);
			else if (frame % period == 1)
				Touch(1, TouchPhase.Ended);
			Host.Step();
		}
	}

	/// <summary>The flight until the javelin goes below the ground, where the physics engine reports it touching.</summary>
	public static void Fly() {
		Host.RunUntil(() => Thrower.javelin.transform.position.y <= 0 || AthleticEvent.manager.step == AthleticEvent.STEP.end, 1000);
		if (AthleticEvent.manager.step != AthleticEvent.STEP.end)
			Host.Trigger(Thrower.javelin.gameObject, GameObject.Find("Ground"));
		Host.Step();
	}

	static void PrintResult() {
		EventResultsScreen screen = CoreScenario.ResultScreen();
		Console.WriteLine("result screen: performance " + screen.result.performance.ToString("F2") + " m, objective " + screen.result.objective + ", reached " + screen.result.success + ", medal " + screen.result.medal);
	}

	/// <summary>
	/// A throw as the player plays it: the run-up tapped 6 times a second, the gauge's marker raised until the angle is 40
	/// degrees, the finger lifted; the flight, the landing and the result screen.
	/// </summary>
	static void Throw() {
		Host.echo = true;
		StartAndRun(6);
		Console.WriteLine("run-up over at " + Time.timeSinceLevelLoad.ToString("F2") + " s: tap rate " + AthleticEvent.manager.currentTapFrequency.ToString("F1") + "/s, run score " + VARIABLES.currTotalScore[5] + ", step " + Thrower.step);
		Host.RunUntil(() => Thrower.step == JavelinThrower.STEP.animThrown, 300);
		Console.WriteLine("throw clip over: score " + VARIABLES.currTotalScore[5] + ", javelin in the hand at " + Thrower.javelin.transform.position);
		// the gauge's marker rises (the gauge's clip); the player lifts the finger at 40 degrees
		for (float y = 0; Thrower.angleThrow < 40; y += 0.05f) {
			GaugeMarker().localPosition = new Vector3(0, y, 0);
			Host.Step();
		}
		Console.WriteLine("aim: angle " + Thrower.angleThrow.ToString("F1") + ", javelin pitch " + Thrower.javelin.transform.eulerAngles.x.ToString("F1"));
		Touch(0, TouchPhase.Ended);
		Host.Step();
		Console.WriteLine("released: step " + Thrower.step + ", velocity " + Thrower.javelin.velocity + ", trail " + Thrower.javelin.trailRenderer.enabled);
		Host.RunFor(1.5f);
		Console.WriteLine("in flight: javelin at " + Thrower.javelin.transform.position + ", camera at " + Thrower.cameraFollowsTarget.transform.position);
		Fly();
		Host.echo = false;
		Console.WriteLine("landed at " + Thrower.javelin.transform.position + ", event step " + AthleticEvent.manager.step);
		PrintResult();
	}

	[Scenario("javelin", "javelin: start, tapped run-up, throw, aim by the gauge, flight, landing and result; the same throw a minute later; then a lost finger")]
	public static void Run() {
		Host.echo = false;
		CoreScenario.StartSingleEvent("JavelinThrow");
		Console.WriteLine("JavelinThrow started: thrower " + Thrower.step + ", field rings " + (GameObject.Find("cell_2") != null) + ", border lines " + GameObject.Find("lines_borders").transform.childCount);
		Throw();

		Console.WriteLine("the same throw a minute later:");
		Host.RunFor(60);
		CoreScenario.StartSingleEvent("JavelinThrow");
		Throw();

		Console.WriteLine("third attempt, the finger is lost while aiming:");
		CoreScenario.StartSingleEvent("JavelinThrow");
		StartAndRun(6);
		Host.RunUntil(() => Thrower.step == JavelinThrower.STEP.animThrown, 300);
		Touch(0, TouchPhase.Canceled);
		Host.echo = true;
		Host.Step(2);
		Host.echo = false;
		Console.WriteLine("thrower " + Thrower.step + ", event step " + AthleticEvent.manager.step);
		PrintResult();
	}
}
