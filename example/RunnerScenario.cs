// Rolling runner of the start: the RollingRunner scene (the hero, the endless landscape strips, the score, the camera,
// the parallax and rolling props, the wobbling splines) and its scenario. The start stands in for the physics engine:
// it holds the hero on the landscape line while it touches it, rolls it there by its spin, and reports the crash.
using System;
using UnityEngine;

/// <summary>
/// Build lays out the RollingRunner scene from code; Run loads it and drives it through Host, with
/// Roll standing in for the physics on the ground and Show printing the state after each step.
/// </summary>
public static class RunnerScenario {
	/// <summary>
	/// Both strips span x from -20 to 20 with 12 points and heights between -4 and 2; GroundY and
	/// Points later find the RageSpline added here through the object's name.
	/// </summary>
	static ProceduralLandscape Strip(string name, bool background, Camera cam) {
		GameObject go = new GameObject(name);
		go.AddComponent<RageSpline>();
		ProceduralLandscape landscape = go.AddComponent<ProceduralLandscape>();
		landscape.background = background;
		landscape.pointCount = 12;
		landscape.startX = -20;
		landscape.startX2 = 20;
		landscape.minY = -4;
		landscape.maxY = 2;
		landscape.cam = cam;
		return landscape;
	}

	/// <summary>
	/// Four points at height 5, one unit apart from x, each with the same handle (-0.5, 1, 0); Run
	/// prints these handles and the grass's first point to show how the shake scripts move them.
	/// </summary>
	static RageSpline Spline(string name, float x) {
		RageSpline spline = new GameObject(name).AddComponent<RageSpline>();
		for (int i = 0; i < 4; i++) {
			spline.InsertPoint(i, new Vector3(x + i, 5, 0));
			spline.SetControlPoint(i, new Vector3(-0.5f, 1, 0));
		}
		return spline;
	}

	[SceneBuilder("RollingRunner")]
	public static void Build() {
		Camera cam = CoreScenario.MainCamera(0, 2, -250);
		cam.orthographic = true;
		cam.orthographicSize = 10;

		GameObject heroGO = new GameObject("Hero");
		// The body's own gravity is off; on the ground, Roll holds the hero on the line itself.
		heroGO.AddComponent<Rigidbody2D>().gravityScale = 0;
		heroGO.AddComponent<CircleCollider2D>();
		RageDude hero = heroGO.AddComponent<RageDude>();
		hero.moveForce = 10;
		hero.jumpForce = 300;
		hero.gravity = 9.8f;
		hero.airControlTorque = 3;
		CameraFollow2 follow = cam.gameObject.AddComponent<CameraFollow2>();
		follow.objectToFollow = heroGO;
		follow.followSpeed = 0.5f;

		GameObject scoreGO = new GameObject("Score");
		ScoreCounter score = scoreGO.AddComponent<ScoreCounter>();
		score.guitext = scoreGO.AddComponent<GUIText>();
		score.hero = heroGO;
		hero.scoreCounter = scoreGO;

		// the foreground strip collides (its collider is switched on at Start); the background strip climbs
		ProceduralLandscape ground = Strip("Landscape", false, cam);
		ground.gameObject.AddComponent<PolygonCollider2D>().enabled = false;
		hero.landscape = ground.gameObject;
		ProceduralLandscape back = Strip("LandscapeBack", true, cam);
		back.backgroundHeight = 3;
		back.curSteepness = 0.5f;

		// One prop moves with amount 1 and the other with 0.5; Show finds them by the names built
		// here, Parallax1 and Parallax0.5.
		foreach (float amount in new float[] { 1, 0.5f }) {
			GameObject prop = new GameObject("Parallax" + amount);
			ParallaxMovement parallax = prop.AddComponent<ParallaxMovement>();
			parallax.cam = cam;
			parallax.amount = amount;
			prop.AddComponent<Prop>();
		}
		GameObject rollerGO = new GameObject("Roller");
		rollerGO.AddComponent<Rigidbody2D>().gravityScale = 0;
		rollerGO.AddComponent<Rolling>().prop = new GameObject("RollerProp").AddComponent<Prop>();

		Spline("Flag", 0).gameObject.AddComponent<Shake>();
		AdvancedShake shake = Spline("Grass", 10).gameObject.AddComponent<AdvancedShake>();
		shake.minFrameGap = 2;
		shake.maxFrameGap = 4;
		shake.easing = 0.1f;

		// the rock stands as high as the landscape ranges, so the hero meets it on any ground
		GameObject rock = new GameObject("Rock");
		// Scaled to 10 around y 0, the default box spans y -5 to 5, covering the strip's -4 to 2,
		// and spans x 59.5 to 60.5.
		rock.transform.position = new Vector3(60, 0, 0);
		rock.transform.localScale = new Vector3(1, 10, 1);
		rock.AddComponent<BoxCollider2D>();
	}

	/// <summary>The landscape line's height at x (the line through the strip's points).</summary>
	public static float GroundY(float x) {
		// Walks the strip's points in order and interpolates in the first span whose half-open x
		// range holds x: between (0, 1) and (2, 3), x 0.5 gives 1 + 2 × 0.25 = 1.5. An x before
		// the first point, or at or past the last, gives 0; the points are taken to rise in x.
		IRageSpline spline = GameObject.Find("Landscape").GetComponent<RageSpline>();
		for (int i = 1; i < spline.PointCount; i++) {
			Vector3 a = spline.GetPoint(i - 1), b = spline.GetPoint(i);
			if (a.x <= x && x < b.x)
				return Mathf.Lerp(a.y, b.y, (x - a.x) / (b.x - a.x));
		}
		return 0;
	}

	/// <summary>
	/// While the hero touches the line, its centre stands this far above it.
	/// </summary>
	const float radius = 0.5f;
	/// <summary>The physics engine's part for some frames: on the line the hero is held there and rolls at its spin times its
	/// radius; in the air it flies on.</summary>
	public static void Roll(int frames) {
		// Each frame, before the step, a hero at or below the line that is not rising is set onto
		// the line; its x speed becomes spin × Deg2Rad × radius, so 360 deg/s gives 2π × 0.5 ≈
		// 3.14 units/s, and its y speed becomes 0. A rising hero, as after a jump, is left to fly.
		for (int i = 0; i < frames; i++) {
			GameObject hero = GameObject.Find("Hero");
			Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
			Vector3 p = hero.transform.position;
			float groundY = GroundY(p.x) + radius;
			if (p.y <= groundY && body.velocity.y <= 0) {
				hero.transform.position = new Vector3(p.x, groundY, p.z);
				body.velocity = new Vector2(body.angularVelocity * Mathf.Deg2Rad * radius, 0);
			}
			Host.Step();
		}
	}

	static string Points(string name) {
		IRageSpline spline = GameObject.Find(name).GetComponent<RageSpline>();
		string s = "";
		for (int i = 0; i < spline.PointCount; i++)
			s += string.Format(" ({0:F1},{1:F1})", spline.GetPoint(i).x, spline.GetPoint(i).y);
		return spline.PointCount + " points" + s;
	}

	static void Show(string what) {
		GameObject hero = GameObject.Find("Hero");
		Rigidbody2D body = hero.GetComponent<Rigidbody2D>();
		Vector3 cam = Camera.main.transform.position;
		Console.WriteLine(string.Format("{0}: t={1:F2} hero ({2:F2}, {3:F2}) spin {4:F0} deg/s up {5:F2}, score \"{6}\", camera ({7:F2}, {8:F2}, {9:F1}), parallax x {10:F2} / {11:F2}",
			what, Time.timeSinceLevelLoad, hero.transform.position.x, hero.transform.position.y, body.angularVelocity, body.velocity.y,
			GameObject.Find("Score").GetComponent<GUIText>().text, cam.x, cam.y, cam.z,
			GameObject.Find("Parallax1").transform.position.x, GameObject.Find("Parallax0.5").transform.position.x));
	}

	/// <summary>
	/// The key stays down for exactly the given frames of Roll and is up again before the state is
	/// printed.
	/// </summary>
	static void Key(KeyCode key, int frames, string what) {
		Host.KeyDown(key);
		Roll(frames);
		Host.KeyUp(key);
		Show(what);
	}

	[Scenario("runner", "rolling runner: keys, distance score, endless terrain, camera, parallax, spline wobble, crash")]
	public static void Run() {
		// With echo off, the engine's Report keeps script exceptions off the error stream; they
		// still go to Host.log, which is counted at the end.
		Host.echo = false;
		Application.LoadLevel("RollingRunner");
		GameObject hero = GameObject.Find("Hero");
		// Height 5 is above the highest ground the strip can have (maxY 2), so the first Roll
		// shows the drop onto the line.
		hero.transform.position = new Vector3(0, 5, 0);
		IRageSpline flag = GameObject.Find("Flag").GetComponent<RageSpline>(), grass = GameObject.Find("Grass").GetComponent<RageSpline>();
		for (int i = 0; i < 4; i++) {
			Host.Step();
			Console.WriteLine("wobble: flag in-handle 0 " + flag.GetControlPoint(0).PointIn + ", grass point 0 " + grass.GetPoint(0) + " in-handle " + grass.GetControlPoint(0).PointIn);
		}
		Console.WriteLine("roller at " + GameObject.Find("Roller").transform.position + ", its prop at " + GameObject.Find("RollerProp").transform.position);
		Console.WriteLine("landscape: " + Points("Landscape") + ", collider enabled " + GameObject.Find("Landscape").GetComponent<PolygonCollider2D>().enabled);
		Console.WriteLine("background: " + Points("LandscapeBack"));
		Roll(30);
		Show("dropped onto the line");
		Key(KeyCode.RightArrow, 3, "right arrow on the ground");
		Key(KeyCode.D, 3, "D on the ground");
		Key(KeyCode.LeftArrow, 3, "left arrow on the ground");
		// One frame of UpArrow jumps; holding it three more frames in the air then shows whether a
		// second jump starts.
		Key(KeyCode.UpArrow, 1, "jump");
		Key(KeyCode.LeftArrow, 3, "left arrow in the air");
		Key(KeyCode.UpArrow, 3, "up in the air (no jump)");
		Roll(40);
		Show("landed");
		Host.Touch(0, TouchPhase.Began, new Vector2(240, 160));
		Roll(1);
		Host.Touch(0, TouchPhase.Ended, new Vector2(240, 160));
		Roll(1);
		Show("a touch jumps");
		Roll(40);
		Console.WriteLine("the right arrow held: the hero rolls on");
		Host.KeyDown(KeyCode.RightArrow);
		for (int i = 0; i < 4; i++) {
			Roll(30);
			Show("rolling");
			Console.WriteLine("  landscape: " + Points("Landscape") + ", colliders " + GameObject.Find("Landscape").GetComponents<PolygonCollider2D>().Length);
		}
		// The condition advances a frame itself through Roll(1) and stops at the first x of 59 or
		// more, where the hero's edge (radius 0.5) meets the rock's left face at 59.5.
		Host.RunUntil(() => { Roll(1); return hero.transform.position.x >= 59; });
		Console.WriteLine("the hero hits the rock at " + hero.transform.position);
		Host.Collide(hero, GameObject.Find("Rock"));
		Roll(60);
		Host.KeyUp(KeyCode.RightArrow);
		Show("after the crash");
		Console.WriteLine("  landscape: " + Points("Landscape"));
		// Counts every logged line except the score text's updates, including errors from scripts.
		Console.WriteLine("the game's log besides the score text: " + Host.log.FindAll(line => !line.StartsWith("text: Score")).Count + " lines");
	}
}
