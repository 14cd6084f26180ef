/*
 * Plays the football juggling and hammer throw scenes through simulated touches, collisions and
 * elapsed time, then checks scores, steps, animations, sounds and the result screen. Juggles are
 * fed as collisions between the ball and the object named racket. The hammer is driven by the
 * HammerScenario spin-and-release helpers. Each expectation therefore depends on those helpers and
 * on how far the host clock was run.
 */
using UnityEngine;
using Xunit;

[Collection("engine")]
public class FootballHammerTests {
	public FootballHammerTests() {
		Host.Reset();
		Scenes.RegisterAll();
	}

	/// <summary>The ball meets the foot now, as the physics engine reports it.</summary>
	static void Hit(FootballEvent match) {
		Host.Collide(match.ball.gameObject, match.racket.gameObject);
	}

	[Fact]
	public void JugglingTheObjectiveInARowWinsTheMatchAndTimeOutLosesItWithTheBestStreak() {
		FootballEvent match = CoreScenario.StartSingleEvent<FootballEvent>("FootballJuggling");
		Assert.True(match.beginEvent);
		FootballScenario.PlayMatch(100);
		AthleticEventsSetup.Result result = CoreScenario.ResultScreen().result;
		// The match ends on reaching the objective of 10 juggles in a row, which becomes both the
		// objective and the performance.
		Assert.Equal(10f, result.objective);
		Assert.Equal(10f, result.performance);
		Assert.True(result.success);
		Assert.True(match.isStopped);
		Assert.Equal(FootballPlayer.STEP.animEnd, FootballPlayer.manager.step);
		Assert.True(FootballPlayer.manager.animationPlayer.IsPlaying("victory"));
		Assert.Contains("sound: winLevel", Host.log);
		Assert.Equal(2, match.listTrailsLimitsGO.Count);
		CoreScenario.Replay();
		match = FootballEvent.manager;
		float start = Time.time;
		// The replay is lost on time. The result keeps the best streak, 4, while the racket's
		// current score is the last streak, 2.
		FootballScenario.PlayMatch(4, 2);
		result = CoreScenario.ResultScreen().result;
		Assert.Equal(2, match.racket.score);
		Assert.Equal(4f, result.performance);
		Assert.False(result.success || result.recordBeaten);
		// The match ran until its time limit of about 60 s.
		Assert.InRange(Time.time - start, 59.5f, 61.5f);
		Assert.Equal(PerspectiveManager.STEP.ATBOTTOM, match.perspectiveManager.step);
		// After a loss the ball is made kinematic, the first limit plays its alert animation and
		// an interstitial is requested.
		Assert.True(match.ball.GetComponent<Rigidbody>().isKinematic);
		Assert.True(match.listLimits[0].GetComponent<Animation>().IsPlaying("alert"));
		Assert.True(FootballPlayer.manager.animationPlayer.IsPlaying("failure"));
		Assert.Contains("ad: RequestInterstitial", Host.log);
		Assert.Contains("sound: looseLevel", Host.log);
		Assert.Contains("sound: ballHitsFloor", Host.log);
	}

	[Fact]
	public void TheFootFollowsTheFingerAndTiltsTowardIt() {
		FootballEvent match = CoreScenario.StartSingleEvent<FootballEvent>("FootballJuggling");
		// Sends the animation event that ends the intro. This moves the player to run and enables
		// the shoe collider, so touches take effect.
		FootballPlayer.manager.animationPlayer.gameObject.SendMessage("StartAnimAlmostEnded", new AnimationEvent());
		Assert.Equal(FootballPlayer.STEP.run, FootballPlayer.manager.step);
		Assert.True(FootballPlayer.manager.shoesCollider.enabled);
		Camera camera = GameObject.Find("OrthoCamera").GetComponent<Camera>();
		// The finger is placed at world x = 6.
		Host.MouseMove(camera.WorldToScreenPoint(new Vector3(6, 0, 0)));
		Host.MouseDown(0);
		Host.Step();
		// One frame later the foot has moved only part of the way and is tilted by the full
		// maximum angle. As a negative z angle, that reads as 360 minus it.
		Assert.InRange(match.racket.transform.position.x, 0.6f, 0.7f);
		Assert.Equal(360 - FootballVariables.manager.maxRacketAngle, match.racket.transform.localEulerAngles.z, 2);
		Host.RunFor(1);
		// After a second the foot has arrived and is level again.
		Assert.Equal(6f, match.racket.transform.position.x, 2);
		Assert.Equal(0f, match.racket.transform.localEulerAngles.z, 2);
	}

	[Fact]
	public void JugglesCountInARowAndASlowHitRestartsTheStreak() {
		FootballEvent match = CoreScenario.StartSingleEvent<FootballEvent>("FootballJuggling");
		Hit(match);
		// Hits one second apart still count in a row.
		Host.RunFor(1);
		Hit(match);
		Assert.Equal(2, match.racket.score);
		Host.RunFor(0.3f);
		Assert.Equal(2, match.racket.maxScore);
		// A gap of 2.8 s since the last hit restarts the streak at 1, while the best streak stays
		// 2.
		Host.RunFor(2.5f);
		Hit(match);
		Assert.Equal(1, match.racket.score);
		Assert.Equal(2, match.racket.maxScore);
	}

	[Fact]
	public void TheBonusEffectShowsAboveTwoAtMostOncePerSecond() {
		FootballEvent match = CoreScenario.StartSingleEvent<FootballEvent>("FootballJuggling");
		// Hits at 0, 0.3, 0.6 and 0.9 s. The third hit takes the streak above two and shows the
		// bonus. The fourth comes within a second of it, so it shows nothing.
		for (int i = 0; i < 4; i++) {
			Hit(match);
			Host.RunFor(0.3f);
		}
		Assert.Equal(4, match.racket.score);
		Assert.Equal(1, FootballScenario.CountClones("AnimElBonus"));
		Host.RunFor(0.6f);
		// This hit comes at 1.8 s, which is 1.2 s after the last bonus, so a second bonus appears.
		Hit(match);
		Assert.Equal(2, FootballScenario.CountClones("AnimElBonus"));
	}

	[Fact]
	public void SpinThrowAndLandingGiveTheDistanceOnTheResultScreenAndNoneOutsideTheField() {
		HammerThrower thrower = CoreScenario.StartSingleEvent<HammerThrower>("HammerThrow");
		// Three turns with a release at 0 degrees: the hammer leaves the thrower's hierarchy and
		// flies.
		HammerScenario.SpinAndRelease(3, 0);
		Assert.Equal(HammerThrower.STEP.throwing, thrower.step);
		Assert.Null(thrower.hammer.transform.parent);
		HammerScenario.FlyUntilLanding();
		Assert.Equal(HammerThrower.STEP.hammerHit, thrower.step);
		Vector3 landing = thrower.hammer.transform.position - thrower.rotationPoint.position;
		// The distance is measured on the ground plane, x and z only, from the rotation point.
		float distance = new Vector2(landing.x, landing.z).magnitude;
		// The result screen appears only after a delay, hence the 0.9 s run.
		Assert.Null(CoreScenario.ResultScreen());
		Host.RunFor(0.9f);
		AthleticEventsSetup.Result result = CoreScenario.ResultScreen().result;
		Assert.Equal(distance, result.performance, 2);
		// Level 1 needs 40, and the catalogue caps the objective at 86.74.
		Assert.InRange(result.performance, 40f, 87f);
		Assert.True(result.success);
		Assert.True(HammerThrowEvent.manager.isStopped);
		Assert.Contains("ad: RequestBanner", Host.log);
		CoreScenario.Replay();
		thrower = HammerThrower.manager;
		HammerScenario.SpinAndRelease(3, 90);
		HammerScenario.FlyUntilLanding();
		// A release at 90 degrees lands outside the field. The step becomes failed and the
		// performance is 0.
		Assert.Equal(HammerThrower.STEP.failed, thrower.step);
		Host.RunFor(0.9f);
		result = CoreScenario.ResultScreen().result;
		Assert.Equal(0f, result.performance);
		Assert.False(result.success);
	}

	[Fact]
	public void AThrowOnAFieldMarkedOnlyByTheFallbackGroundShowsTheMoleOnIt() {
		HammerThrower thrower = CoreScenario.StartSingleEvent<HammerThrower>("HammerThrow");
		Transform mark = HurdlesManager.manager.transform.Find("xGround_100cm");
		// Renaming the 100 cm mark to the 0 cm name sets up the fallback case. The mole must stay
		// under that mark and be shown after the release.
		mark.name = "xGround_0cm";
		GameObject mole = mark.Find("x100Im-ground-4Cliche-1-Cache/PropMole").gameObject;
		HammerScenario.SpinAndRelease(3, 0);
		Assert.Null(thrower.hammer.transform.parent);
		Assert.Equal(mark, mole.transform.parent);
		Assert.True(mole.activeInHierarchy);
	}

	[Fact]
	public void InitOnTheAwakenedHammerAddsNoSecondHammerOrTrail() {
		HammerThrowerHammer hammer = CoreScenario.StartSingleEvent<HammerThrower>("HammerThrow").hammer;
		int children = hammer.transform.childCount;
		// A second Init on the already awakened hammer. Three frames give any spawned hammer or
		// trail time to appear as a child.
		hammer.Init();
		Host.Step(3);
		Assert.Equal(children, hammer.transform.childCount);
	}

	[Fact]
	public void TurningTheFingerSpinsUpWithSweatAndHoldingStillSlowsDown() {
		HammerThrower thrower = CoreScenario.StartSingleEvent<HammerThrower>("HammerThrow");
		Camera camera = Camera.main;
		Vector3 center = camera.WorldToScreenPoint(thrower.rotationPoint.position);
		// The finger starts 80 px to the right of the rotation point on screen.
		Host.MouseMove(center + new Vector3(80, 0, 0));
		Host.MouseDown(0);
		for (int frame = 1; frame <= 30; frame++) {
			Host.Step();
			float a = frame * 12 * Mathf.Deg2Rad;
			// Each frame moves the finger 12 degrees around the point, so 30 frames make one full
			// turn.
			Host.MouseMove(center + 80 * new Vector3(Mathf.Cos(a), Mathf.Sin(a), 0));
		}
		float spun = thrower.jaugeVitesse.localScale.x;
		Assert.InRange(spun, 0.4f, 0.6f);
		Host.RunFor(0.5f);
		// Holding still for 0.5 s lowers the speed gauge by 0.2 to 0.25.
		Assert.InRange(thrower.jaugeVitesse.localScale.x, spun - 0.25f, spun - 0.2f);
		Assert.True(GameObject.Find("Sweat").GetComponent<ParticleEmitter>().particleCount > 0);
	}

	[Fact]
	public void LettingGoBeforeAFullTurnDoesNotThrow() {
		HammerThrower thrower = CoreScenario.StartSingleEvent<HammerThrower>("HammerThrow");
		Host.MouseDown(0);
		Host.Step();
		// A press held for a single frame is far less than a full turn. The thrower stays in turn,
		// the hammer stays kinematic and the gauge stays at 0.1.
		Host.MouseUp(0);
		Host.RunFor(1);
		Assert.Equal(HammerThrower.STEP.turn, thrower.step);
		Assert.True(thrower.hammer.GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0.1f, thrower.jaugeVitesse.localScale.x, 3);
	}
}
