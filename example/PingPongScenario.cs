// Table tennis and pole vault areas of the start: the PingPong and PoleVault scenes (what their scene files hold) and
// their scenarios. The player touches a pattern point to set up a serve and swipes up to strike; the start reports the
// racket's contact with the ball, as the physics engine would, when the ball's collider meets the racket's.
using System;
using System.Collections.Generic;
using UnityEngine;
using static CoreScenario;

public static class PingPongScenario {
	/// <summary>
	/// The GUI camera's cullingMask (1 &lt;&lt; 8 = 256) and the pattern point's layer must name
	/// the same layer, or the camera will not draw the point.
	/// </summary>
	const int layerGUI = 8;

	/// <summary>
	/// This wrapper adds a local position and a starting active state. Children created with active
	/// = false, such as the booster and the markers, start hidden.
	/// </summary>
	static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3), bool active = true) {
		GameObject go = CoreScenario.Child(parent, name, localPosition.x, localPosition.y, localPosition.z);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// relativeAnimTimeEffectiveShot is the point in the clip, as a fraction, at which the shot
	/// takes effect.
	/// </summary>
	static PingPongRacketEnemy.SHOOTANIM Shot(string clip, float relativeTime) {
		PingPongRacketEnemy.SHOOTANIM shot = new PingPongRacketEnemy.SHOOTANIM();
		shot.clipAnimShotName = clip;
		shot.relativeAnimTimeEffectiveShot = relativeTime;
		return shot;
	}

	[SceneBuilder("PingPong")]
	public static void BuildPingPong() {
		MainCamera(0, 2, -3);

		// the GUI camera sees the pattern points on its own layer, far from the table
		GameObject cameraGUIGO = new GameObject("CameraGUI");
		// The GUI camera is placed at x = 100, far from the table. Being orthographic with size 1,
		// its view is 2 units tall, and with its culling mask it draws only layer 8.
		cameraGUIGO.transform.position = new Vector3(100, 0, -10);
		Camera cameraGUI = cameraGUIGO.AddComponent<Camera>();
		cameraGUI.orthographic = true;
		cameraGUI.orthographicSize = 1;
		cameraGUI.cullingMask = 1 << layerGUI;
		cameraGUIGO.AddComponent<PixelPerfectGUICamera>().yFOVAtReferenceDistance = 60;
		// The ScreenRatioManager is listed in AddComportment. Run prints whether it ended up
		// enabled.
		cameraGUIGO.AddComponent<AddComportment>().listComportments = new List<Behaviour> { cameraGUIGO.AddComponent<ScreenRatioManager>() };

		GameObject pingPongGO = new GameObject("PingPong");
		PingPongManager manager = pingPongGO.AddComponent<PingPongManager>();
		manager.speedBallService = 0.1f;
		manager.coefSpeedServiceAnim = 1;
		manager.relTimeEffectiveService = 0.5f;
		// The booster and its three fill children start hidden.
		GameObject booster = Child(pingPongGO, "boosterSprite", default(Vector3), false);
		foreach (string fill in new[] { "100pct", "50pct", "0pct" })
			Child(booster, fill);
		GameObject overprint = Child(pingPongGO, "Overprint");
		// The eight markers point_01 to point_08 start hidden. Markers reads them back by these
		// exact paths.
		for (int i = 1; i <= 8; i++)
			Child(overprint, "point_0" + i, default(Vector3), false);
		Child(pingPongGO, "fxScale");
		GameObject fxRally = Child(pingPongGO, "fxRally");
		for (int i = 1; i <= 3; i++)
			Child(fxRally, "fxRally_0" + i, default(Vector3), false);
		Child(pingPongGO, "Table").AddComponent<BoxCollider>().size = new Vector3(1.5f, 0.05f, 2.7f);
		manager.targetEnemySide = Child(pingPongGO, "TargetEnemySide", new Vector3(0.3f, 0.15f, 1)).transform;
		// the player's racket stands at (1.47, 0.07, -1) once InstantiateGFX has placed the player: the ball comes back to
		// the back of the racket and is served from just above it
		manager.targetPlayerSide = Child(pingPongGO, "TargetPlayerSide", new Vector3(1.47f, 0.07f, -1.1f)).transform;

		GameObject ballGO = Child(Child(pingPongGO, "ServeSpot", new Vector3(1.47f, 0.2f, -1.05f)), "Ball");
		PingPongBall ball = manager.ball = ballGO.AddComponent<PingPongBall>();
		ball.offsetYWaitingForService = 0.05f;
		ball.trail = ballGO.AddComponent<TrailRenderer>();
		// The two trail materials differ only by name. Run prints the name to show which one the
		// trail is using.
		ball.trailMaterialLow = new Material((Shader)null) { name = "trail_low" };
		ball.trailMaterialHigh = new Material((Shader)null) { name = "trail_high" };
		// The collider sits on the child "ball_mesh", which Stroke looks up by that name.
		Child(ballGO, "ball_mesh").AddComponent<SphereCollider>().radius = 0.02f;

		GameObject playerGO = Child(pingPongGO, "RacketPlayer");
		PingPongRacket racketPlayer = manager.racketPlayer = playerGO.AddComponent<PingPongRacket>();
		racketPlayer.ball = ball;
		racketPlayer.rotationPoint = Child(Child(playerGO, "Rot"), "RotationPoint", new Vector3(0.2f, 0, 0)).transform;
		GameObject racketGO = Child(racketPlayer.rotationPoint.gameObject, "racket", new Vector3(0, 0.1f, 0));
		racketPlayer.racket = racketGO.transform;
		racketPlayer.racketName = "racket";
		racketPlayer.boxCollider = racketGO.AddComponent<BoxCollider>();
		// The racket's collider is a 0.2 cube trigger. The relay on the racket object passes its
		// events to racketPlayer.
		racketPlayer.boxCollider.isTrigger = true;
		racketPlayer.boxCollider.size = new Vector3(0.2f, 0.2f, 0.2f);
		racketGO.AddComponent<PingPongRacketEventRelay>().racketToRelay = racketPlayer;
		GameObject pongisteGO = Child(playerGO, "Pongiste");
		// Clip names are paired with their lengths, and the same names are assigned to the clip
		// fields below.
		racketPlayer.animationPongiste = Clips(pongisteGO, "left_idle", 1f, "left_move", 0.5f, "left_serve", 1.2f, "left_shot01", 0.8f, "left_shot02", 0.8f,
			"right_idle", 1f, "right_move", 0.5f, "right_serve", 1.2f, "right_shot01", 0.8f, "right_shot02", 0.8f);
		pongisteGO.AddComponent<PingPongPongisteEventRelay>().racketPlayer = racketPlayer;
		racketPlayer.clipAnimLeftIdle = "left_idle";
		racketPlayer.clipAnimLeftMove = "left_move";
		racketPlayer.clipAnimLeftServe = "left_serve";
		racketPlayer.clipAnimLeftShot01 = "left_shot01";
		racketPlayer.clipAnimLeftShot02 = "left_shot02";
		racketPlayer.clipAnimRightIdle = "right_idle";
		racketPlayer.clipAnimRightMove = "right_move";
		racketPlayer.clipAnimRightServe = "right_serve";
		racketPlayer.clipAnimRightShot01 = "right_shot01";
		racketPlayer.clipAnimRightShot02 = "right_shot02";
		racketPlayer.ampMoveXService = 0.2f;
		racketPlayer.ampMoveX = 0.5f;
		racketPlayer.coefTimeAnimShot = 1.5f;
		racketPlayer.racketSpeed = PingPongRacket.RACKETSPEED.normal;

		GameObject enemyGO = Child(pingPongGO, "RacketEnemy");
		PingPongRacketEnemy racketEnemy = manager.racketEnemy = enemyGO.AddComponent<PingPongRacketEnemy>();
		racketEnemy.animationPongiste = Clips(Child(enemyGO, "Pongiste"), "enemy_idle", 1f, "enemy_fail", 1.5f, "enemy_shot01", 0.9f, "enemy_shot02", 1.1f);
		racketEnemy.clipAnimIdle = "enemy_idle";
		racketEnemy.clipAnimShotFail = "enemy_fail";
		racketEnemy.clipAnimShotFailInitSpeed = 1;
		// The enemy has two return shots, which take effect at 0.4 and 0.5 of their clips.
		racketEnemy.listShootAnims = new List<PingPongRacketEnemy.SHOOTANIM> { Shot("enemy_shot01", 0.4f), Shot("enemy_shot02", 0.5f) };
		racketEnemy.racketName = "racket";
		racketEnemy.racket = Child(enemyGO, "racket", new Vector3(0, 0.1f, 0)).transform;
		racketEnemy.racketLerpSpeed = 0.2f;

		PingPongVariables variables = new GameObject("PingPongVariables").AddComponent<PingPongVariables>();
		// the scene's own tuning: a later line of the text wins over the inspector value that Init writes in
		variables.VARIABLES = Resources.Load<TextAsset>("PingPongVariables").text + "coefSpeedRacketFollowFinger = 3 // tuned in the scene\n";
		variables.booster1Coef1 = 1.5f;
		variables.booster1Coef2 = 1.2f;
		variables.booster2Coef1 = 2;
		variables.booster2Coef2 = 1.5f;
		variables.nMinEnemyPositions = 3;
		variables.nMaxEnemyPositions = 5;
		variables.minEnemyDist = 0.2f;
		variables.maxEnemyDist = 0.6f;
		variables.minBallMvtTime = 0.4f;
		variables.maxBallMvtTime = 0.8f;
		variables.minFingerVertSpeedToHit1 = 300;
		variables.minFingerVertSpeedToHit2 = 1500;
		variables.minFingerVertDistToHit = 20;
		// The inspector value is 2. The line appended to the tuning text sets 3, and Run prints
		// which value is in force after Init.
		variables.coefSpeedRacketFollowFinger = 2;

		PatternManager patterns = new GameObject("PatternManager").AddComponent<PatternManager>();
		patterns.cameraGUI = cameraGUI;
		patterns.patternsOrder = Resources.Load<TextAsset>("PingPongPatternsOrder");
		// There are three pattern files. Pattern() reads back the one chosen for the session.
		patterns.xmlPatterns = new[] { Resources.Load<TextAsset>("PingPongPattern01"), Resources.Load<TextAsset>("PingPongPattern02"), Resources.Load<TextAsset>("PingPongPattern03") };
		patterns.offsetYPoints = 0.1f;
		// the serve point (index 0 of every pattern) in front of the GUI camera
		GameObject pointGO = Child(cameraGUIGO, "PatternPoint_0", new Vector3(0, -0.6f, 10));
		pointGO.layer = layerGUI;
		pointGO.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		pointGO.AddComponent<BoxCollider>();
		PatternPoint point = pointGO.AddComponent<PatternPoint>();
		point.cameraGUI = cameraGUI;

		GameObject soundGO = new GameObject("PingPongSoundScape");
		PingPongSoundScapeManager sounds = soundGO.AddComponent<PingPongSoundScapeManager>();
		sounds.audioSource = soundGO.AddComponent<AudioSource>();
		sounds.clipServe = new AudioClip("pingpong_serve");
		sounds.clipShoot = new AudioClip("pingpong_shoot");
		new GameObject("LeapManager").AddComponent<LeapManagerPingPong>();

		PingPongEvent pingPongEvent = new GameObject("PingPongEvent").AddComponent<PingPongEvent>();
		pingPongEvent.pingPongManager = manager;
		pingPongEvent.racketPlayer = racketPlayer;
		pingPongEvent.racketEnemy = racketEnemy;
		Media();
	}

	[SceneBuilder("PoleVault")]
	public static void BuildPoleVault() {
		MainCamera(0, 3, -12);
		GameObject barGO = new GameObject("Bar");
		PoleVaultBarManager barManager = barGO.AddComponent<PoleVaultBarManager>();
		// above the bar: the jumper who enters it has cleared the height
		GameObject successGO = Child(barGO, "colliderSuccess", new Vector3(30, 5.5f, 0));
		BoxCollider successCollider = successGO.AddComponent<BoxCollider>();
		successCollider.isTrigger = true;
		successCollider.size = new Vector3(0.5f, 2, 4);
		successGO.AddComponent<PoleVaultSuccessCollider>();
		barManager.colliderSuccess = successGO.transform;

		GameObject jumperGO = new GameObject("Jumper");
		jumperGO.AddComponent<PoleVaultJumper>();
		jumperGO.AddComponent<CapsuleCollider>();
		jumperGO.AddComponent<PoleVaultDetectJumperCollision>();
		// the pole the jumper carries, a plain collider that goes over the bar with him
		Child(jumperGO, "Pole").AddComponent<CapsuleCollider>();
		PoleVaultEvent poleVaultEvent = new GameObject("PoleVaultEvent").AddComponent<PoleVaultEvent>();
		poleVaultEvent.barManager = barManager;
		Media();
	}

	/// <summary>The vault's clip carries the jumper and his pole to the top, inside the success trigger; the physics
	/// engine reports the pole entering it, then the jumper.</summary>
	public static void VaultTop(System.Action afterPole) {
		PoleVaultSuccessCollider success = PoleVaultSuccessCollider.manager;
		GameObject jumper = GameObject.Find("Jumper");
		// The jumper is moved onto the trigger's centre. The two contacts are then reported in
		// order: pole first, then jumper, with afterPole run between them so the caller can read
		// the state after the pole alone.
		jumper.transform.position = success.transform.position;
		Host.Trigger(success.gameObject, GameObject.Find("Jumper/Pole"));
		afterPole();
		Host.Trigger(success.gameObject, jumper);
	}

	public static PingPongManager Manager { get { return PingPongManager.manager; } }

	/// <summary>A tap on the serve point, where the GUI camera shows it.</summary>
	public static void TouchServePoint() {
		Camera cameraGUI = PatternManager.manager.cameraGUI;
		// The depth component of the projected point is dropped; only its screen x and y are
		// tapped.
		Vector3 screen = cameraGUI.WorldToScreenPoint(GameObject.Find("PatternPoint_0").transform.position);
		Host.Tap(new Vector2(screen.x, screen.y));
	}

	/// <summary>The finger swipes up at that speed (pixels per second) until the ball's collider meets the racket's (2 s at
	/// most); the start reports that contact.</summary>
	public static void Stroke(float speed) {
		GameObject racket = Manager.racketPlayer.racket.gameObject, ball = Manager.ball.transform.Find("ball_mesh").gameObject;
		// The swipe starts at 70% of the screen width and 60% of its height. On a 960x640 screen
		// that is (672, 384).
		Vector2 pos = new Vector2(Screen.width * 0.7f, Screen.height * 0.6f);
		Host.Touch(1, TouchPhase.Began, pos);
		Host.Step();
		// The loop always runs at least once and at most 60 frames, stopping early once the
		// colliders overlap. At 600 px/s and 1/30 s frames, the finger rises 20 px per frame.
		for (int i = 0; i == 0 || (i < 60 && !Meet(racket, ball)); i++) {
			pos.y += speed * Host.frameDeltaTime;
			Host.Touch(1, TouchPhase.Moved, pos);
			Host.Step();
		}
		// The contact is reported only if the bounds overlap after the loop. A swipe that never
		// reaches the ball reports nothing.
		if (Meet(racket, ball))
			Host.Trigger(racket, ball);
		Host.Touch(1, TouchPhase.Ended, pos);
		Host.Step();
	}

	static bool Meet(GameObject a, GameObject b) {
		// This tests overlap of the axis-aligned bounds on all three axes. Touching faces count as
		// meeting, because the comparisons are inclusive.
		Bounds p = a.GetComponent<Collider>().bounds, q = b.GetComponent<Collider>().bounds;
		return p.min.x <= q.max.x && q.min.x <= p.max.x && p.min.y <= q.max.y && q.min.y <= p.max.y && p.min.z <= q.max.z && q.min.z <= p.max.z;
	}

	/// <summary>Waits for the enemy's return, then strokes when the ball is half-way back.</summary>
	public static void Return(float speed) {
		// The wait allows at most 300 steps for the player's turn. The 0.2 s after that lets the
		// ball travel toward the racket before the swipe.
		Host.RunUntil(() => Manager.step == PingPongManager.STEP.racketPlayer, 300);
		Host.RunFor(0.2f);
		Stroke(speed);
	}

	/// <summary>After a point: the markers' pause, then a touch on the serve point and the serve.</summary>
	public static void Serve(float speed) {
		Host.RunUntil(() => Manager.step == PingPongManager.STEP.service, 300);
		TouchServePoint();
		Host.RunFor(0.2f);
		Stroke(speed);
	}

	/// <summary>The name of the pattern PatternManager loaded for the session.</summary>
	public static string Pattern() {
		// The private "pattern" field is read by reflection. A renamed field makes GetField return
		// null, and the chained call then throws.
		System.Xml.XmlDocument pattern = (System.Xml.XmlDocument)typeof(PatternManager).GetField("pattern", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(PatternManager.manager);
		return pattern.DocumentElement.GetAttribute("name");
	}

	public static string Markers() {
		string s = "";
		// Each active marker prints "x" and each hidden one prints ".". The string is then split
		// 4|4, so "xx......" becomes "xx..|....".
		for (int i = 1; i <= 8; i++)
			s += Manager.transform.Find("Overprint/point_0" + i).gameObject.activeSelf ? "x" : ".";
		return s.Substring(0, 4) + "|" + s.Substring(4);
	}

	static void Print(string what) {
		Console.WriteLine(string.Format("t={0,5:F2} {1,-44} step {2,-12} exchanges {3,2}  score {4}-{5}  markers {6}", Time.timeSinceLevelLoad, what, Manager.step,
			Manager.nExchanges, Manager.scorePlayer, Manager.scoreEnemy, Markers()));
	}

	static void PrintPoint(string what) {
		Print(what);
		Host.RunUntil(() => Manager.step == PingPongManager.STEP.service, 300);
		Print("  after the markers' pause");
	}

	[Scenario("pingpong", "table tennis: serve on a pattern point, rally with effects, points and markers, a missed ball ends the match")]
	public static void Run() {
		// Echo is off by default and switched on only around the strokes and the final wait.
		Host.echo = false;
		CoreScenario.StartSingleEvent("PingPong");
		PingPongVariables variables = PingPongVariables.manager;
		Console.WriteLine("tuning text after Init:\n  " + variables.VARIABLES.TrimEnd().Replace("\n", "\n  "));
		Console.WriteLine("the scene's line wins: coefSpeedRacketFollowFinger " + variables.coefSpeedRacketFollowFinger);
		Console.WriteLine("enemy positions " + Manager.nEnemyPositions + ", enemy at " + Manager.racketEnemy.transform.localPosition + ", player at " + Manager.racketPlayer.transform.localPosition);
		GameObject cameraGUI = PatternManager.manager.cameraGUI.gameObject;
		Console.WriteLine("session level " + PlayerManager.manager.sessionLevel + ": pattern " + Pattern() + "; GUI camera fitting " + cameraGUI.GetComponent<PixelPerfectGUICamera>().enabled +
			", FOV " + cameraGUI.GetComponent<PixelPerfectGUICamera>().yFOVAtReferenceDistance + ", extra behaviours enabled " + cameraGUI.GetComponent<ScreenRatioManager>().enabled);
		Print("started, ball shown " + Manager.ball.gameObject.activeSelf);

		TouchServePoint();
		Print("serve point touched, ball shown " + Manager.ball.gameObject.activeSelf);
		Host.RunFor(0.2f);
		Host.echo = true;
		Stroke(600);
		Host.echo = false;
		Print("served, trail " + Manager.ball.trail.enabled + " " + Manager.ball.trail.material.name);
		PingPongRacketEnemy enemy = Manager.racketEnemy;
		// The clip printed is the one at the enemy's current shot index in listShootAnims.
		AnimationState shot = enemy.animationPongiste[enemy.listShootAnims[enemy.currShootAnimIndex].clipAnimShotName];
		Console.WriteLine("  enemy returns with " + shot.name + " at speed " + shot.speed.ToString("F2"));
		Host.RunUntil(() => Manager.step == PingPongManager.STEP.racketPlayer, 300);
		Print("the ball comes back");
		Host.RunFor(0.2f);
		Host.echo = true;
		Stroke(900);
		Host.echo = false;
		Print("stroke at 900 px/s, rally effect " + (Manager.transform.Find("fxRally/fxRally_02").gameObject.activeSelf ? "fxRally_02" : "none"));
		Console.WriteLine("  shot height " + Manager.racketPlayer.shotHeight.ToString("F3") + ", trail " + Manager.ball.trail.material.name + ", fxScale " + Manager.transform.Find("fxScale").localScale.x.ToString("F3"));
		Return(1200);
		Print("stroke at 1200 px/s");
		// The 100 px/s swipe stands for a stroke without the upward move. The point is then
		// printed along with the markers after their pause.
		Return(100);
		PrintPoint("stroke without the upward move: into the net");

		// Six rounds of a serve followed by a 2000 px/s smash, each printed before and after the
		// markers' pause.
		for (int i = 0; i < 6; i++) {
			Serve(600);
			Return(2000);
			Print("serve, then a smash at 2000 px/s");
			Host.RunFor(0.5f);
			PrintPoint("  the enemy's " + enemy.clipAnimShotFail + " clip: the player's point");
		}

		Serve(600);
		Return(900);
		// No stroke follows this wait, so the ball runs past the racket, and the next wait is for
		// the outside step.
		Host.RunUntil(() => Manager.step == PingPongManager.STEP.racketPlayer, 300);
		Print("the ball comes back; the player does not strike");
		Host.RunUntil(() => Manager.step == PingPongManager.STEP.outside, 300);
		Print("the ball is past the racket: missed");
		// The serve point is touched while the ball is out, to show that a touch in that state
		// serves nothing.
		TouchServePoint();
		Print("a touch while the ball is out serves nothing");
		Host.echo = true;
		Host.RunUntil(() => CoreScenario.ResultScreen() != null, 300);
		Host.echo = false;
		Print("match over, event step " + AthleticEvent.manager.step);
		// The result is read from the result screen that the wait above found.
		AthleticEventsSetup.Result r = CoreScenario.ResultScreen().result;
		Console.WriteLine("result screen: points won " + r.performance + ", objective " + r.objective + ", reached " + r.success + ", medal " + r.medal + ", record " + r.recordBeaten);
	}

	[Scenario("polevault", "pole vault: the success trigger is set by the jumper, not by his pole")]
	public static void RunPoleVault() {
		Host.echo = false;
		CoreScenario.StartSingleEvent("PoleVault");
		PoleVaultSuccessCollider success = PoleVaultSuccessCollider.manager;
		Console.WriteLine("PoleVault started: success collider " + success.name + ", jumper entered " + success.jumperEnteredCollider);
		// jumperEnteredCollider is printed three times: at start, after the pole enters (inside
		// the callback), and after the jumper enters.
		VaultTop(() => Console.WriteLine("the pole enters the trigger: jumper entered " + success.jumperEnteredCollider));
		Console.WriteLine("the jumper enters the trigger: jumper entered " + success.jumperEnteredCollider);
	}
}
