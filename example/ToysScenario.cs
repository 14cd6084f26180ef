// Physics toys of the start: the PhysicsToys scene (a follower of the mouse with its particle trail, drifters, and the
// explosion at a click) and its scenario.
using System;
using UnityEngine;

/// <summary>
/// Builds the PhysicsToys scene from code and runs it: a click over the drifters, then the follower
/// chasing the mouse to two points.
/// </summary>
public static class ToysScenario {
	[SceneBuilder("PhysicsToys")]
	public static void Build() {
		// an orthographic camera in the toys' plane, so a screen point maps onto that plane
		Camera camera = CoreScenario.MainCamera(0, 0, 0);
		camera.orthographic = true;
		camera.orthographicSize = 5;
		// The camera stands at z 0, in the toys' plane; a near plane of -10 reaches behind it, so
		// that plane is still in view.
		camera.nearClipPlane = -10;

		GameObject followerGO = new GameObject("Follower");
		followerGO.AddComponent<Rigidbody>().useGravity = false;
		GameObject trailGO = new GameObject("Trail");
		trailGO.transform.parent = followerGO.transform;
		// The trail's emitter sits on a child object; Follower reaches it through
		// GetComponentInChildren and prints its sizes and y speed.
		followerGO.AddComponent<FollowTheMouse>().emitter = trailGO.AddComponent<ParticleEmitter>();

		for (int i = 0; i < 3; i++) {
			GameObject drifterGO = new GameObject("Drifter" + i);
			// The drifters start at x -4, 0 and 4, all at y -3, with gravity off.
			drifterGO.transform.position = new Vector3(-4 + 4 * i, -3, 0);
			drifterGO.AddComponent<Rigidbody>().useGravity = false;
			drifterGO.AddComponent<Drifter>();
		}
		new GameObject("Explosion").AddComponent<ExplotionAtMouseclick>().force = 300;
	}

	static void Follower(string what) {
		GameObject go = GameObject.Find("Follower");
		ParticleEmitter emitter = go.GetComponentInChildren<ParticleEmitter>();
		Console.WriteLine(string.Format("{0}: t={1:F2} follower at ({2:F2}, {3:F2}) speed {4:F2}, heading {5:F0} deg, trail sizes {6:F2}-{7:F2} y speed {8:F2}", what,
			Time.time, go.transform.position.x, go.transform.position.y, go.GetComponent<Rigidbody>().velocity.magnitude, go.transform.eulerAngles.z,
			emitter.minSize, emitter.maxSize, emitter.localVelocity.y));
	}

	static void Drifters(string what) {
		for (int i = 0; i < 3; i++) {
			Rigidbody body = GameObject.Find("Drifter" + i).GetComponent<Rigidbody>();
			Console.WriteLine(string.Format("  {0} drifter {1} at ({2:F2}, {3:F2}) velocity ({4:F2}, {5:F2}, {6:F2}) spin ({7:F2}, {8:F2}, {9:F2})", what, i,
				body.position.x, body.position.y, body.velocity.x, body.velocity.y, body.velocity.z, body.angularVelocity.x, body.angularVelocity.y, body.angularVelocity.z));
		}
	}

	[Scenario("toys", "physics toys: follow the mouse, drifters, explosion at a click")]
	public static void Run() {
		Application.LoadLevel("PhysicsToys");
		// The mouse is placed and one frame is run before the click, so the click lands at that
		// point.
		Host.MouseMove(new Vector3(240, 140, 0));
		Host.Step();
		Drifters("start");
		Console.WriteLine("a click at screen (240, 140) = world " + Camera.main.ScreenToWorldPoint(new Vector3(240, 140, 0)));
		// The button is pressed in one frame and released in the next; the drifters are printed
		// before and after.
		Host.MouseDown(0);
		Host.Step();
		Host.MouseUp(0);
		Host.Step();
		Drifters("after");
		Host.MouseMove(new Vector3(400, 250, 0));
		Console.WriteLine("the mouse at screen (400, 250) = world " + Camera.main.ScreenToWorldPoint(new Vector3(400, 250, 0)));
		Host.Step();
		Follower("follows");
		// Eight runs of half a second print the follower over four seconds as it chases the point.
		for (int i = 0; i < 8; i++) {
			Host.RunFor(0.5f);
			Follower("follows");
		}
		Host.MouseMove(new Vector3(80, 60, 0));
		Console.WriteLine("the mouse moves to screen (80, 60) = world " + Camera.main.ScreenToWorldPoint(new Vector3(80, 60, 0)));
		Host.Step();
		Follower("follows");
	}
}
