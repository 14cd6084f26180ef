// Skeet and gymnastics area of the start: the Skeet and GroundGym scenes (what their scene files hold) and their
// scenarios. The skeet shooter aims with taps on the skeets' screen points; both events end by their limited time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static CoreScenario;

/// <summary>
/// Builds the Skeet and GroundGym scenes from code and runs each event from its start to the result
/// screen, reading the shooter's ammo and the thrower's skeets through private fields.
/// </summary>
public static class SkeetGymScenario {
	[SceneBuilder("Skeet")]
	public static void BuildSkeet() {
		SkeetEvent skeetEvent = new GameObject("SkeetEvent").AddComponent<SkeetEvent>();

		// the GUI camera looks at the range; the thrower stands high on the left, near the camera's plane
		GameObject cameraGO = new GameObject("OrthoCamera");
		cameraGO.transform.position = new Vector3(0, 0, -10);
		Camera cameraGUI = cameraGO.AddComponent<Camera>();
		cameraGUI.orthographic = true;
		cameraGUI.orthographicSize = 5;

		GameObject skeetPrefab = Host.Prefab("Skeet");
		// The Rigidbody on the prefab gives each thrown skeet the velocity that TapSkeet leads its
		// tap by.
		skeetPrefab.AddComponent<Rigidbody>();
		GameObject throwerGO = new GameObject("SkeetThrower");
		throwerGO.transform.position = new Vector3(-7, 3, -9);
		SkeetThrower thrower = throwerGO.AddComponent<SkeetThrower>();
		thrower.cameraGUI = cameraGUI;
		thrower.skeetGOPrefab = skeetPrefab;
		thrower.minSkeetSpeed = 8;
		thrower.maxSkeetSpeed = 12;
		thrower.skeetStartPosRelAmpY = 0.5f;
		thrower.timeBetweenTwoSkeets = 1.5f;
		thrower.distanceShot = 1;

		GameObject shooterGO = new GameObject("SkeetShooter");
		SkeetShooter shooter = shooterGO.AddComponent<SkeetShooter>();
		// Five shots: Skeet spends three on skeets, then one tap and one click at the sky, so its
		// last tap finds no ammo.
		shooter.nStartAmmos = 5;
		shooter.ammoTexture = new Texture2D(20, 30);
		shooter.ammoTexture.name = "ammo";
		shooter.viseurGOPrefab = Host.Prefab("Viseur");
		shooter.cameraGUI = cameraGUI;
		skeetEvent.skeetShooterList = new GameObject[] { shooterGO };
		Media();
	}

	[SceneBuilder("GroundGym")]
	public static void BuildGroundGym() {
		new GameObject("GroundGymEvent").AddComponent<GroundGymEvent>();
		GameObject gymnastGO = new GameObject("Gymnast");
		Gymnast gymnast = gymnastGO.AddComponent<Gymnast>();
		gymnast.ribbon = new GameObject("Ribbon");
		gymnast.ribbonMaterial = new Material((Shader)null);
		gymnast.lengthRibbonLink = 0.2f;
		gymnast.maxRibbonLinks = 20;
		gymnast.nSegmentsDisplayRibbon = 40;
		// Gym finds Body by the path Gymnast/Body and prints, for each of these children, whether
		// it got a loop counter.
		foreach (string part in new string[] { "Body", "ArmLeft", "ArmRight" })
			new GameObject(part).transform.parent = gymnastGO.transform;
		Media();
	}

	/// <summary>
	/// Reads the private nAmmos field by reflection, so it depends on that field's name; a
	/// SkeetShooter must exist.
	/// </summary>
	public static int Ammos() {
		SkeetShooter shooter = UnityEngine.Object.FindObjectOfType<SkeetShooter>();
		return (int)typeof(SkeetShooter).GetField("nAmmos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shooter);
	}

	/// <summary>
	/// Returns the thrower's own private list, not a copy: it changes as skeets are thrown and hit,
	/// so Skeet keeps the counts it compares in plain ints.
	/// </summary>
	public static List<GameObject> Skeets() {
		return (List<GameObject>)typeof(SkeetThrower).GetField("listSkeets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(SkeetThrower.manager);
	}

	/// <summary>Taps where the skeet will be on the next frame (it flies on before the shot is taken).</summary>
	public static void TapSkeet(GameObject skeet) {
		// Leads by one frame: a skeet at (0, 2, 0) flying at (10, 0, 0) with frames of 0.02 s is
		// tapped at (0.2, 2, 0), mapped to the screen by the GUI camera.
		Vector3 next = skeet.transform.position + skeet.GetComponent<Rigidbody>().velocity * Host.frameDeltaTime;
		Host.Tap(SkeetThrower.manager.cameraGUI.WorldToScreenPoint(next));
	}

	static void PrintResult() {
		AthleticEventsSetup.Result r = CoreScenario.ResultScreen().result;
		Console.WriteLine("result screen: performance " + r.performance + ", objective " + r.objective + ", reached " + r.success + ", medal " + r.medal + ", points " + r.objectivePts);
	}

	[Scenario("skeet", "skeet: countdown, skeets thrown, taps shoot, the limited time ends throwing and shooting, result")]
	public static void Skeet() {
		CoreScenario.StartSingleEvent("Skeet");
		SkeetShooter shooter = UnityEngine.Object.FindObjectOfType<SkeetShooter>();
		// The ammo is printed before and after a tap in the countdown, while the shooter is still
		// disabled.
		Console.WriteLine("shooter enabled during the countdown: " + shooter.enabled + ", skeets " + Skeets().Count);
		Host.Tap(new Vector2(240, 160));
		Console.WriteLine("a tap during the countdown: ammo " + Ammos());
		Host.RunUntil(() => shooter.enabled);
		Console.WriteLine("t=" + Time.timeSinceLevelLoad.ToString("F2") + " shooter released, ammo " + Ammos());
		Host.echo = false;
		for (int hit = 0; hit < 3; hit++) {
			int count = Skeets().Count;
			// Waits for the list to grow past the count taken now; the newest skeet is the last
			// entry.
			Host.RunUntil(() => Skeets().Count > count);
			GameObject skeet = Skeets()[Skeets().Count - 1];
			Rigidbody body = skeet.GetComponent<Rigidbody>();
			Console.WriteLine(string.Format("t={0:F2} skeet thrown at ({1:F1}, {2:F1}, {3:F1}) at {4:F1} m/s", Time.timeSinceLevelLoad, skeet.transform.position.x,
				skeet.transform.position.y, skeet.transform.position.z, body.velocity.magnitude));
			// Eight frames let the skeet fly on before the tap.
			Host.Step(8);
			TapSkeet(skeet);
			List<Transform> sights = new List<Transform>(UnityEngine.Object.FindObjectsOfType<Transform>()).FindAll(t => t.name == "Viseur(Clone)");
			// skeet == null turns true once the skeet object is destroyed, through
			// UnityEngine.Object's equality, and is printed as the hit.
			Console.WriteLine(string.Format("  tap on it: sights shown {0}, hit {1}, ammo {2}, skeets in flight {3}", sights.Count, skeet == null, Ammos(), Skeets().Count));
		}
		Host.Tap(new Vector2(20, 300));
		Console.WriteLine("a tap at the empty sky: ammo " + Ammos());
		// The same shot by mouse: the button is pressed in one frame and released in the next.
		Host.MouseMove(new Vector3(20, 300, 0));
		Host.MouseDown(0);
		Host.Step();
		Host.MouseUp(0);
		Host.Step();
		Console.WriteLine("a click at the empty sky: ammo " + Ammos());
		Host.Tap(new Vector2(20, 300));
		Console.WriteLine("a tap with no ammo left: ammo " + Ammos());
		End();
		// Skeets are counted from the result screen on, so three more seconds show whether
		// throwing has stopped.
		int thrown = Skeets().Count;
		Host.RunFor(3);
		Console.WriteLine("3 s on the result screen: skeets thrown " + (Skeets().Count - thrown) + ", shooter enabled " + shooter.enabled);
	}

	/// <summary>Runs to the end of the limited time and prints the last seconds shown and the result screen.</summary>
	static void End() {
		Host.echo = false;
		Host.RunUntil(() => CoreScenario.ResultScreen() != null, 3000);
		Console.WriteLine("t=" + Time.timeSinceLevelLoad.ToString("F2") + " the limited time is over; the last lines shown:");
		// Needs at least four lines in Host.log for GetRange.
		foreach (string line in Host.log.GetRange(Host.log.Count - 4, 4))
			Console.WriteLine("  " + line);
		PrintResult();
	}

	[Scenario("gym", "gymnastics: the event starts with the media, its loop counters, and ends by limited time")]
	public static void Gym() {
		CoreScenario.StartSingleEvent("GroundGym");
		Console.WriteLine("event " + AthleticEvent.manager.name + " started, begun " + AthleticEvent.manager.beginEvent);
		GameObject body = GameObject.Find("Gymnast/Body");
		foreach (Transform part in GameObject.Find("Gymnast").transform)
			Console.WriteLine("  " + part.name + " loop counter: " + (part.GetComponent<GymnastLoopCounter>() != null));
		Host.echo = false;
		// 45 frames of 10 degrees turn the body 450 degrees, one full turn and a quarter; the loop
		// counter's nLoops is printed after.
		for (int i = 0; i < 45; i++) {
			body.transform.Rotate(0, 0, 10);
			Host.Step();
		}
		Console.WriteLine("the body turned 450 degrees: loops " + body.GetComponent<GymnastLoopCounter>().nLoops);
		End();
	}
}
