// BMX area of the start: the BMX scene (what its scene file holds) and the BMX scenario. The start stands in for the
// physics engine: the track is flat at y 0, the start holds the rider on it, rolls it along by its spin, and
// reports the bike leaving the track (OnCollisionExit2D) and landing on it (OnCollisionEnter2D) and crossing the finish
// (OnTriggerEnter2D).
using System;
using UnityEngine;
using static CoreScenario;

public static class BmxScenario {
	[SceneBuilder("BMX")]
	public static void Build() {
		BMXEvent bmxEvent = new GameObject("BMXEvent").AddComponent<BMXEvent>();

		// the rider's body takes the pedal torque, the jump and gravity; the bike (a child) brakes on its own body
		GameObject riderGO = new GameObject("Rider");
		riderGO.layer = 15;
		Rigidbody2D riderBody = riderGO.AddComponent<Rigidbody2D>();
		riderBody.gravityScale = 0;
		riderBody.inertia = 20;
		riderGO.AddComponent<BoxCollider2D>();
		bmxEvent.rider = riderGO.AddComponent<BMXRider>();
		GameObject bikeGO = Child(riderGO, "Bike");
		bikeGO.layer = 15;
		bikeGO.AddComponent<Rigidbody2D>().gravityScale = 0;
		bikeGO.AddComponent<BoxCollider2D>();
		BMX bmx = bikeGO.AddComponent<BMX>();
		bmx.maxMoveForce = 100;
		bmx.coefIncRelMoveForce = 0.9f;
		bmx.coefDecRelMoveForce = 0.99f;
		bmx.jumpForce = 300;
		bmx.gravity = 9.8f;
		bmx.airControlTorque = 5;
		bikeGO.AddComponent<BMXBikerColliderRelay>();

		// the camera rig follows the rider; the main camera is its child
		GameObject rigGO = new GameObject("CamRig");
		BMXCameraFollow follow = rigGO.AddComponent<BMXCameraFollow>();
		follow.target = riderGO.transform;
		follow.refOffsetPosX = 3;
		follow.refOffsetPosY = 2.3f;
		follow.lerpOffsetSpeed = 5;
		follow.maxZPosAmp = 15;
		MainCamera(0, 0, -10).transform.parent = rigGO.transform;

		// the track: a landscape element (an instance, as the environment lays them) with its ground collider
		GameObject landscapePrefab = Host.Prefab("Landscape");
		landscapePrefab.AddComponent<MeshCollider>();
		Child(landscapePrefab, "Ground").AddComponent<BoxCollider>();
		GameObject landscape = (GameObject)UnityEngine.Object.Instantiate(landscapePrefab);
		GameObject arrivalGO = new GameObject("Arrival");
		arrivalGO.transform.position = new Vector3(40, 0, 0);
		arrivalGO.AddComponent<BoxCollider2D>().isTrigger = true;
		arrivalGO.AddComponent<BMXArrival>();

		bmxEvent.environment = new GameObject("Environment").AddComponent<BMXEnvironmentManager>();
		bmxEvent.dinosaureManager = new GameObject("Dinosaures").AddComponent<BMXDinosaureManager>();
		bmxEvent.dinosaureManager.landscape = landscape;
		bmxEvent.objectsRecyclerManager = new GameObject("ObjectsRecycler").AddComponent<ObjectRecyclerManagement>();

		// the referee, with the bonus display it bursts (hidden until then)
		GameObject bonusGO = new GameObject("Bonus");
		for (int i = 0; i < 3; i++) {
			GameObject star = Child(bonusGO, "Star" + i);
			star.transform.localPosition = new Vector3(i - 1, 0.5f, 0);
			star.AddComponent<Rigidbody>().useGravity = false;
		}
		bonusGO.AddComponent<ExplosionObjects>();
		bonusGO.SetActive(false);
		new GameObject("EventRunManager").AddComponent<EventRunManager>().bonusGO = bonusGO;
		Media();
	}

	public static GameObject Rider() { return GameObject.Find("Rider"); }
	public static GameObject Bike() { return GameObject.Find("Rider/Bike"); }
	public static GameObject Ground() { return GameObject.Find("Landscape(Clone)/Ground"); }
	public static BMXCameraFollow Rig() { return GameObject.Find("CamRig").GetComponent<BMXCameraFollow>(); }

	public static bool airborne;
	const float wheelRadius = 0.3f;
	/// <summary>The physics engine's part for one frame: on the track the rider is held at y 0 and rolls at its spin times
	/// the wheels' radius; leaving the track and landing on it are reported to the bike and the ground.</summary>
	public static void Ride(int frames) {
		for (int i = 0; i < frames; i++) {
			Rigidbody2D body = Rider().GetComponent<Rigidbody2D>();
			Vector3 p = Rider().transform.position;
			if (!airborne && body.velocity.y > 0) {
				airborne = true;
				Host.Separate(Bike(), Ground());
			} else if (airborne && p.y <= 0 && body.velocity.y < 0) {
				airborne = false;
				Host.Collide(Bike(), Ground());
			}
			if (!airborne) {
				Rider().transform.position = new Vector3(p.x, 0, p.z);
				body.velocity = new Vector2(body.angularVelocity * Mathf.Deg2Rad * wheelRadius, Mathf.Max(body.velocity.y, 0));
			}
			Host.Step();
		}
	}

	/// <summary>The player's jump: up held for two frames, then the ride until the landing.</summary>
	public static bool Jump() {
		Host.KeyDown(KeyCode.UpArrow);
		Ride(2);
		Host.KeyUp(KeyCode.UpArrow);
		return Host.RunUntil(() => { Ride(1); return !airborne; }, 120);
	}

	static int shown;
	/// <summary>The game's log since last time; the coasting trace "---" the bike logs each physics step is counted.</summary>
	static void Show() {
		int coasting = 0;
		for (; shown < Host.log.Count; shown++) {
			if (Host.log[shown] == "log: ---")
				coasting++;
			else
				Console.WriteLine("  " + Host.log[shown]);
		}
		if (coasting > 0)
			Console.WriteLine("  log: --- (x" + coasting + ", coasting)");
	}

	static void State(string what) {
		Show();
		Rigidbody2D rider = Rider().GetComponent<Rigidbody2D>(), bike = Bike().GetComponent<Rigidbody2D>();
		Console.WriteLine(string.Format("{0}: t={1:F2} rider ({2:F2}, {3:F2}) spin {4:F0} deg/s, bike spin {5:F0}, camera rig ({6:F2}, {7:F2}) offset y {8}, clock {9:F2}",
			what, Time.timeSinceLevelLoad, Rider().transform.position.x, Rider().transform.position.y, rider.angularVelocity, bike.angularVelocity,
			Rig().transform.position.x, Rig().transform.position.y, Rig().refOffsetPosY, AthleticEvent.manager.clock.time));
	}

	[Scenario("bmx", "the BMX run: pedal, jump, land for a bonus, finish (passed once), result")]
	public static void Run() {
		Host.echo = false;
		shown = 0;
		airborne = false;
		CoreScenario.StartSingleEvent("BMX");
		Console.WriteLine("event " + AthleticEvent.manager.name + " started, begun " + AthleticEvent.manager.beginEvent);
		Console.WriteLine("the bike is put on the track");
		Host.Collide(Bike(), Ground());
		State("on the track");
		Host.KeyDown(KeyCode.LeftArrow);
		for (int i = 0; i < 3; i++) {
			Ride(1);
			State("pedalling");
		}
		Ride(27);
		Host.KeyUp(KeyCode.LeftArrow);
		State("pedalled 1 s");
		Host.KeyDown(KeyCode.RightArrow);
		Ride(1);
		Host.KeyUp(KeyCode.RightArrow);
		State("braking on the ground");
		Console.WriteLine("jump");
		Host.KeyDown(KeyCode.UpArrow);
		Ride(2);
		Host.KeyUp(KeyCode.UpArrow);
		State("took off");
		Host.KeyDown(KeyCode.RightArrow);
		Host.KeyDown(KeyCode.UpArrow);
		Ride(10);
		Host.KeyUp(KeyCode.RightArrow);
		Host.KeyUp(KeyCode.UpArrow);
		State("air control (right), jump held in the air");
		Host.RunUntil(() => { Ride(1); return !airborne; }, 120);
		State("landed");
		Console.WriteLine("bonus object shown: " + GameObject.Find("Bonus").activeSelf + ", star 0 pushed to " + GameObject.Find("Bonus/Star0").GetComponent<Rigidbody>().velocity);
		Ride(30);
		State("riding on");
		for (int i = 0; i < 10; i++)
			Jump();
		State("ten more jumps landed");
		Host.RunUntil(() => { Ride(1); return Rider().transform.position.x >= 40; }, 600);
		State("at the finish line");
		Host.Trigger(Bike(), GameObject.Find("Arrival"));
		Host.Step();
		Show();
		Console.WriteLine("the rider's body enters the finish too");
		Host.Trigger(Rider(), GameObject.Find("Arrival"));
		Host.RunFor(3);
		Show();
		Console.WriteLine("result screens " + UnityEngine.Object.FindObjectsOfType<EventResultsScreen>().Length);
		EventResultsScreen screen = CoreScenario.ResultScreen();
		AthleticEventsSetup.Result r = screen.result;
		Console.WriteLine("result screen: performance " + r.performance.ToString("F2") + " s (run " + AthleticEvent.manager.clock.time.ToString("F2") +
			" s less the bonus), objective " + r.objective + ", reached " + r.success + ", medal " + r.medal + ", record " + r.recordBeaten);
	}
}
