// Football area of the start: the FootballJuggling scene (what its scene file holds) and the football scenario. The
// start does the engine's part: it plays the start clip's animation event, moves the finger under the ball as a player
// would, and stands in for the physics engine where the ball meets the foot, the ground and the limits.
using System;
using System.Collections.Generic;
using UnityEngine;
using static CoreScenario;

public static class FootballScenario {
	/// <summary>
	/// Ball prefab with a 0.3 s "bound" clip and an inactive Booster holding two spark emitters,
	/// which FX_Ball receives as boosterGFXGO.
	/// </summary>
	[SceneBuilder("FootballJuggling")]
	public static void Build() {
		GameObject ballPrefab = Host.Prefab("FootballBall");
		Clips(ballPrefab, "bound", 0.3f);
		GameObject booster = Child(ballPrefab, "Booster");
		for (int i = 0; i < 2; i++) {
			ParticleEmitter emitter = Child(booster, "Sparks" + i).AddComponent<ParticleEmitter>();
			emitter.minEnergy = 1;
			emitter.maxEnergy = 3;
		}
		booster.SetActive(false);
		ballPrefab.AddComponent<FX_Ball>().boosterGFXGO = booster;
		// GlobalMedia receives the ball prefab with the outcome and effect prefabs. The chain
		// GFX_FX_VFX/gfxJustCool/racket is built under the object it returns.
		GameObject gfx = GlobalMedia(ballPrefab, Host.Prefab("OutcomePlayerFootball"), Host.Prefab("Outcome1Balls"), Host.Prefab("Outcome2Balls"),
			Host.Prefab("trail_ball_limit"), Host.Prefab("AnimElFaucilleJaune"), Host.Prefab("AnimElBonus"), Host.Prefab("prop_sparks")).gameObject;
		Child(Child(Child(gfx, "GFX_FX_VFX"), "gfxJustCool"), "racket");

		// The racket and bounciness values here are also the ones Frame uses. racketLength 2 and
		// racketRadius 0.3 size the foot zone, and racketBounciness, ballBounciness and
		// limitsBounciness scale the three kinds of bounce.
		FootballVariables v = new GameObject("FootballVariables").AddComponent<FootballVariables>();
		v.booster1Coef1 = 1.5f;
		v.booster1Coef2 = 1;
		v.speedFeetFollowFinger = 20;
		v.racketLength = 2;
		v.racketRadius = 0.3f;
		v.maxRacketAngle = 20;
		v.distMaxRacketAngleReached = 3;
		v.racketBounciness = 1;
		v.minTimeBetweenTwoJuggles = 2.5f;
		v.ballBounciness = 0.6f;
		v.ballStartPosXAmp = 2;
		v.ballStartPosY = 5;
		v.ballTimeReset = 2;
		v.limitsBounciness = 0.8f;

		// Frame looks this camera up by the name OrthoCamera to turn the ball's position into a
		// screen point for the finger.
		GameObject orthoCamera = OrthoCamera(true);
		orthoCamera.transform.position = new Vector3(0, 0, -10);

		GameObject eventGO = new GameObject("FootballEvent");
		FootballEvent footballEvent = eventGO.AddComponent<FootballEvent>();
		PerspectiveManager perspective = eventGO.AddComponent<PerspectiveManager>();
		perspective.durationFlying = 0.5f;
		perspective.bottomPosY = -7;
		perspective.scoreHigh = 5;
		footballEvent.perspectiveManager = perspective;
		footballEvent.matchDuration = 60;

		GameObject game = new GameObject("Game");
		// The ball starts at y ballStartPosY (5). Its sphere radius of 0.5 is the 0.5 that Frame
		// adds and subtracts in its contact tests.
		GameObject ballGO = Child(game, "Ball", 0, v.ballStartPosY);
		ballGO.tag = "Ball";
		ballGO.AddComponent<Rigidbody>();
		ballGO.AddComponent<SphereCollider>().radius = 0.5f;
		footballEvent.ball = ballGO.AddComponent<FootballBall>();
		footballEvent.ball.coefSizeBooster = 1;
		footballEvent.ball.shadow = Child(ballGO, "Shadow", 0, 0).AddComponent<Projector>();

		// The racket sits at y -6, and its capsule lies along x (direction 0) with the racket's
		// length and radius. The foot zone in Frame therefore spans x ±1.5 around it once the
		// ball's radius is added.
		GameObject racketGO = Child(game, "Racket", 0, -6);
		Child(racketGO, "footL", 0, 0);
		Child(racketGO, "footR", 0, 0);
		Child(Child(racketGO, "propRacket", 0, 0), "outcomePoint", 0, 0.5f);
		FootballRacket racket = racketGO.AddComponent<FootballRacket>();
		racket.feetNames = new[] { "L", "R" };
		racket.capsuleCollider = racketGO.AddComponent<CapsuleCollider>();
		racket.capsuleCollider.direction = 0;
		racket.capsuleCollider.height = v.racketLength;
		racket.capsuleCollider.radius = v.racketRadius;
		footballEvent.racket = racket;

		GameObject playerGO = Child(game, "Player");
		GameObject shoes = Child(playerGO, "Shoes");
		shoes.AddComponent<tk2dSprite>();
		GameObject model = Child(playerGO, "Model");
		Child(Child(model, "Spine"), "Head");
		// "start" is played at once, and Frame sends StartAnimAlmostEnded to the model once this
		// clip passes 90%. FootballPlayerEventRelay sits on the same object that receives that
		// message.
		Animation animation = Clips(model, "start", 2.5f, "idle", 1f, "victory", 2f, "failure", 2f, "face", 1f, "faceMixing", 1f);
		animation["idle"].wrapMode = WrapMode.Loop;
		animation.Play("start");
		model.AddComponent<FootballPlayerEventRelay>();
		FootballPlayer player = playerGO.AddComponent<FootballPlayer>();
		player.ball = footballEvent.ball;
		player.cameraGUI = orthoCamera.GetComponent<Camera>();
		player.shoes = shoes.transform;
		player.shoesCollider = shoes.AddComponent<BoxCollider>();
		player.animationPlayer = animation;
		player.clipAnimStart = "start";
		player.clipAnimIdle = "idle";
		player.clipAnimVictory = "victory";
		player.clipAnimFailure = "failure";
		player.clipAnimFace = "face";
		player.clipAnimFaceMixing = "faceMixing";
		player.boneAnimHead = "Head";
		player.superBlending = model.AddComponent<AnimationSuperBlending>();
		footballEvent.player = player;

		// The limits stand at x -8 and x 8, and the ground at y -8 is 20 units wide, so the ball
		// can bounce on it anywhere between the limits.
		GameObject limitsGO = Child(game, "Limits");
		Clips(limitsGO, "alert", 0.5f);
		FootballLimits limits = limitsGO.AddComponent<FootballLimits>();
		limits.limitLeft = Child(limitsGO, "limitLeft", -8, -6).transform;
		limits.limitRight = Child(limitsGO, "limitRight", 8, -6).transform;
		footballEvent.listLimits = new List<FootballLimits> { limits };
		GameObject ground = Child(game, "Ground", 0, -8);
		ground.tag = "Ground";
		ground.AddComponent<BoxCollider>().size = new Vector3(20, 0.1f, 2);
		Media();
	}

	static FootballEvent Event { get { return FootballEvent.manager; } }

	/// <summary>
	/// One frame of the match as the engine and the player give it: the start clip's event near its end, the finger
	/// held at the ball's x (or away at the screen's edge), then the physics engine's contacts: the ball bounces on
	/// the tilted foot (racketBounciness), on the ground (ballBounciness) and on the limits (limitsBounciness).
	/// Returns what the ball met: "foot", "ground" or null.
	/// </summary>
	public static string Frame(bool follow) {
		FootballPlayer player = FootballPlayer.manager;
		// The message goes out only while the player is still in animStart, so once the step moves
		// on it is not sent again.
		if (player.step == FootballPlayer.STEP.animStart && player.animationPlayer["start"].normalizedTime >= 0.9f)
			player.animationPlayer.gameObject.SendMessage("StartAnimAlmostEnded", new AnimationEvent());
		Camera camera = GameObject.Find("OrthoCamera").GetComponent<Camera>();
		Transform ball = Event.ball.transform;
		// The finger is either on the ball's screen point or at (width - 1, 10), near the
		// bottom-right corner, away from the ball.
		Host.MouseMove(follow ? camera.WorldToScreenPoint(ball.position) : new Vector3(Screen.width - 1, 10, 0));
		Host.Step();

		FootballVariables v = FootballVariables.manager;
		Rigidbody body = ball.GetComponent<Rigidbody>();
		Transform racket = Event.racket.transform;
		GameObject ground = GameObject.Find("Ground");
		Vector3 vel = body.velocity;
		Vector3 pos = ball.position;
		// A kinematic ball is not simulated, so no contact is reported for it.
		if (body.isKinematic)
			return null;
		FootballLimits limits = Event.listLimits[0];
		// A ball beyond a limit and still moving outward has its x velocity reversed and scaled by
		// limitsBounciness. For example, vx -5 becomes 4. There is no return here, so a foot or
		// ground contact can still follow in the same frame.
		if ((pos.x < limits.limitLeft.position.x && vel.x < 0) || (pos.x > limits.limitRight.position.x && vel.x > 0))
			body.velocity = new Vector3(-vel.x * v.limitsBounciness, vel.y, 0);
		// Foot contact needs a falling ball whose bottom (pos.y - 0.5) is at or below the
		// capsule's top (racket y + radius), whose centre is above racket y - 0.5, and which is
		// within half the length plus 0.5 horizontally. With the racket at x 0, that means |x| ≤
		// 1.5.
		if (vel.y < 0 && pos.y - 0.5f <= racket.position.y + v.racketRadius && pos.y > racket.position.y - 0.5f
			&& Mathf.Abs(pos.x - racket.position.x) <= v.racketLength / 2 + 0.5f) {
			Vector3 n = racket.up;
			// Mirrors the velocity about the foot's up normal, v - 2(v·n)n. With an untilted foot,
			// n = (0, 1, 0), a velocity of (1, -6, 0) becomes (1, 6, 0) times racketBounciness. A
			// tilted foot sends the ball sideways.
			body.velocity = (vel - 2 * Vector3.Dot(vel, n) * n) * v.racketBounciness;
			Host.Collide(ball.gameObject, racket.gameObject);
			return "foot";
		}
		// Only checked when the foot did not catch the ball. The y velocity flips and shrinks by
		// ballBounciness, e.g. -10 becomes 6, and z is zeroed.
		if (vel.y < 0 && pos.y - 0.5f <= ground.transform.position.y) {
			body.velocity = new Vector3(vel.x, -vel.y * v.ballBounciness, 0);
			Host.Collide(ball.gameObject, ground);
			return "ground";
		}
		return null;
	}

	/// <summary>Plays until the result screen shows (or 70 s), following the ball for the first followJuggles juggles, then for
	/// againJuggles more once the ball is first put back.</summary>
	public static void PlayMatch(int followJuggles, int againJuggles = 0) {
		int juggles = 0;
		// onGround keeps the ground message to the first bounce of each fall and is cleared when
		// the ball is put back.
		bool onGround = false;
		Host.MouseDown(0);
		// Loops for at most 70 s of frames at Host.frameDeltaTime, or until a result screen
		// appears.
		for (int frame = 0; frame < 70 / Host.frameDeltaTime && CoreScenario.ResultScreen() == null; frame++) {
			// y is read before the frame. A rise of more than 5 units within one frame is taken as
			// the ball being put back; for example, a ball reset from y -7.5 to y 5 rises 12.5.
			float y = Event.ball.transform.position.y;
			string contact = Frame(juggles < followJuggles);
			string t = "  t " + Time.time.ToString("F1") + " s: ";
			if (contact == "foot")
				Console.WriteLine(t + "juggle " + ++juggles + ", streak " + Event.racket.score + ", best " + Event.racket.maxScore
					+ ", perspective " + Event.perspectiveManager.step + ", bonus effects so far " + CountClones("AnimElBonus"));
			if (contact == "ground" && !onGround)
				Console.WriteLine(t + "the ball bounces on the ground, perspective " + Event.perspectiveManager.step);
			onGround |= contact == "ground";
			if (Event.ball.transform.position.y - y > 5) {
				Console.WriteLine(t + "the ball is put back at x " + Event.ball.transform.position.x.ToString("F2"));
				onGround = false;
				// After the first reset, following resumes for againJuggles more juggles.
				// againJuggles is then zeroed, so a later reset sets followJuggles to the current
				// count and following stops. PlayMatch(4, 2) follows up to juggle 4, lets the ball
				// fall, then follows up to juggle 6.
				followJuggles = juggles + againJuggles;
				againJuggles = 0;
			}
		}
		Host.MouseUp(0);
	}

	/// <summary>
	/// Counts Transforms whose name starts with name, so every "(Clone)" copy counts.
	/// </summary>
	public static int CountClones(string name) {
		int n = 0;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.name.StartsWith(name))
				n++;
		return n;
	}

	static void PrintEnd() {
		AthleticEventsSetup.Result r = CoreScenario.ResultScreen().result;
		Console.WriteLine("  over at t " + Time.time.ToString("F1") + " s, player " + FootballPlayer.manager.step + ", stopped " + Event.isStopped);
		Console.WriteLine("  result screen: performance " + r.performance + ", objective " + r.objective + ", reached " + r.success + ", record " + r.recordBeaten
			+ ", points " + r.objectivePts + " + first time " + r.objectiveFirstTimePts + " + record " + r.recordBeatenPts + ", medal " + r.medal);
	}

	[Scenario("football", "football juggling: a match won by reaching the objective, then a replay lost on time")]
	public static void Run() {
		// The first match follows the ball for up to 100 juggles. The replay follows for 4, lets
		// the ball drop, then follows for 2 more.
		CoreScenario.StartSingleEvent("FootballJuggling", 1);
		Console.WriteLine("FootballJuggling level 1: objective " + GameManager.manager.listChainEvents[0].listObjectiveSetups[0].objective + " juggles in a row, match " + Event.matchDuration + " s, begun " + Event.beginEvent);
		Console.WriteLine("the player follows the ball with the finger:");
		PlayMatch(100);
		PrintEnd();
		Console.WriteLine("closing the result screen and replaying; this time the player lets the ball fall after 4 juggles, then juggles 2:");
		CoreScenario.Replay();
		PlayMatch(4, 2);
		PrintEnd();
	}
}
