using System.Collections.Generic;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class BmxSkeetRunnerTests {
	public BmxSkeetRunnerTests() {
		Host.Reset();
		Scenes.RegisterAll();
	}

	/// <summary>
	/// Angular velocity is in degrees per second; the tests only check its sign or that it is
	/// exactly zero.
	/// </summary>
	static float Spin(GameObject go) {
		return go.GetComponent<Rigidbody2D>().angularVelocity;
	}

	/// <summary>
	/// The key is released only after the frames have been stepped, so it counts as held for all of
	/// them.
	/// </summary>
	static void Hold(KeyCode key, int frames) {
		Host.KeyDown(key);
		Host.Step(frames);
		Host.KeyUp(key);
	}

	[Fact]
	public void BmxRunEndsOnceWithTheTimeLessTheBonusOnTheResultScreen() {
		// The airborne flag is static and read later, so it is cleared first so that a value left
		// by an earlier test cannot count.
		BmxScenario.airborne = false;
		CoreScenario.StartSingleEvent("BMX");
		GameObject bonus = EventRunManager.manager.bonusGO;
		// The bike touches the ground before any input, so the run starts grounded with the bonus
		// still hidden.
		Host.Collide(BmxScenario.Bike(), BmxScenario.Ground());
		Assert.False(bonus.activeSelf);
		Host.KeyDown(KeyCode.LeftArrow);
		BmxScenario.Ride(5);
		Host.KeyDown(KeyCode.UpArrow);
		BmxScenario.Ride(2);
		Host.KeyUp(KeyCode.UpArrow);
		Assert.True(BmxScenario.airborne);
		// While airborne the rig's reference offset is 2.5; after landing it must drop back to
		// 2.3.
		Assert.Equal(2.5f, BmxScenario.Rig().refOffsetPosY);
		// RunUntil rides one frame per try and must see the landing within 120 tries; a landing
		// with the bonus shown must then set the bonus star moving.
		Assert.True(Host.RunUntil(() => { BmxScenario.Ride(1); return !BmxScenario.airborne; }, 120));
		Assert.Equal(2.3f, BmxScenario.Rig().refOffsetPosY);
		Assert.True(bonus.activeSelf);
		BmxScenario.Ride(1);
		Assert.NotEqual(Vector3.zero, bonus.transform.Find("Star0").GetComponent<Rigidbody>().velocity);
		for (int i = 0; i < 3; i++)
			Assert.True(BmxScenario.Jump());
		// The rig must end up ahead of the rider once the rider passes x = 40, which must happen
		// within 600 tries.
		Assert.True(Host.RunUntil(() => { BmxScenario.Ride(1); return BmxScenario.Rider().transform.position.x >= 40; }, 600));
		Assert.True(BmxScenario.Rig().transform.position.x > BmxScenario.Rider().transform.position.x);
		// The clock is read before the arrival triggers; the result must be 70% of it to 3 places,
		// so a 20 s ride scores 14.
		float time = AthleticEvent.manager.clock.time;
		// Both the bike and the rider hit the arrival trigger, yet only one result screen may
		// appear, so the run ends once.
		Host.Trigger(BmxScenario.Bike(), GameObject.Find("Arrival"));
		Host.Step();
		Host.Trigger(BmxScenario.Rider(), GameObject.Find("Arrival"));
		Host.Step();
		Assert.Contains("log: Player has arrived", Host.log);
		Assert.False(BmxScenario.Rig().enabled);
		Assert.Single(Object.FindObjectsOfType<EventResultsScreen>());
		AthleticEventsSetup.Result result = CoreScenario.ResultScreen().result;
		Assert.Equal(time * 0.7f, result.performance, 3);
		Assert.True(result.success);
	}

	[Fact]
	public void BmxBrakeActsOnTheGroundAirControlAndNoJumpInTheAir() {
		CoreScenario.StartSingleEvent("BMX");
		GameObject rider = BmxScenario.Rider(), bike = BmxScenario.Bike();
		// In the air, right arrow spins only the rider, and up arrow gives no jump, so the rider
		// keeps falling.
		Hold(KeyCode.RightArrow, 3);
		Hold(KeyCode.UpArrow, 3);
		Assert.True(Spin(rider) < 0);
		Assert.Equal(0, Spin(bike));
		Assert.True(rider.GetComponent<Rigidbody2D>().velocity.y < 0);
		// After ground contact and with the rider's spin cleared, right arrow spins the bike and
		// leaves the rider still.
		Host.Collide(bike, BmxScenario.Ground());
		rider.GetComponent<Rigidbody2D>().angularVelocity = 0;
		Hold(KeyCode.RightArrow, 1);
		Assert.True(Spin(bike) < 0);
		Assert.Equal(0, Spin(rider));
	}

	[Fact]
	public void SkeetShootersWaitForTheCountdownAndHitsAreTheResult() {
		CoreScenario.StartSingleEvent("Skeet");
		SkeetShooter shooter = Object.FindObjectOfType<SkeetShooter>();
		// The shooter stays disabled through the countdown and is enabled by the time the first
		// skeet is thrown, which must happen within 200 tries.
		Assert.False(shooter.enabled);
		Assert.True(Host.RunUntil(() => SkeetGymScenario.Skeets().Count == 1, 200));
		Assert.True(shooter.enabled);
		float thrown = Time.time;
		GameObject skeet = SkeetGymScenario.Skeets()[0];
		Host.Step(5);
		SkeetGymScenario.TapSkeet(skeet);
		// The hit skeet is destroyed, so the reference compares equal to null, and one shot of
		// ammo is spent.
		Assert.True(skeet == null);
		Assert.Equal(4, SkeetGymScenario.Ammos());
		Assert.Empty(SkeetGymScenario.Skeets());
		Host.RunUntil(() => SkeetGymScenario.Skeets().Count == 1);
		// The next skeet must come 1.5 s after the first throw, checked to one decimal place.
		Assert.Equal(1.5f, Time.time - thrown, 1);
		Assert.True(Host.RunUntil(() => CoreScenario.ResultScreen() != null, 2000));
		// A single hit gives a performance of 1 and an unsuccessful result.
		Assert.Equal(1, CoreScenario.ResultScreen().result.performance);
		Assert.False(CoreScenario.ResultScreen().result.success);
		int count = SkeetGymScenario.Skeets().Count;
		Host.RunFor(3);
		// 240,160 is the middle of the default 480×320 screen; a tap there after the event ends
		// must neither throw a skeet nor spend ammo.
		Host.Tap(new Vector2(240, 160));
		Assert.Equal(count, SkeetGymScenario.Skeets().Count);
		Assert.Equal(4, SkeetGymScenario.Ammos());
	}

	[Fact]
	public void SkeetShotMissesBeyondDistanceShotAndNeedsAmmo() {
		CoreScenario.StartSingleEvent("Skeet");
		Host.RunUntil(() => SkeetGymScenario.Skeets().Count == 1, 200);
		GameObject skeet = SkeetGymScenario.Skeets()[0];
		Vector3 screen = SkeetThrower.manager.cameraGUI.WorldToScreenPoint(skeet.transform.position);
		// A tap 40 pixels off the skeet's screen point is too far to hit, but it still costs ammo.
		Host.Tap(new Vector2(screen.x, screen.y + 40));
		Assert.False(skeet == null);
		Assert.Equal(4, SkeetGymScenario.Ammos());
		// Four shots use up the remaining 4 ammo, and the fifth tap fires nothing, so the count is
		// 1 + 4 = 5 crosshair clones, not 6.
		for (int i = 0; i < 5; i++)
			Host.Tap(new Vector2(10, 10));
		Assert.Equal(0, SkeetGymScenario.Ammos());
		Assert.Equal(5, new List<Transform>(Object.FindObjectsOfType<Transform>()).FindAll(t => t.name == "Viseur(Clone)").Count);
	}

	[Fact]
	public void GymStartsItsCountersAndEndsByLimitedTime() {
		CoreScenario.StartSingleEvent("GroundGym");
		Assert.True(AthleticEvent.manager.beginEvent);
		GameObject body = GameObject.Find("Gymnast/Body");
		Assert.NotNull(GameObject.Find("Gymnast/ArmLeft").GetComponent<GymnastLoopCounter>());
		// 40 frames of −10 degrees turn the body 400 degrees, which must count as exactly one
		// loop.
		for (int i = 0; i < 40; i++) {
			body.transform.Rotate(0, 0, -10);
			Host.Step();
		}
		Assert.Equal(1, body.GetComponent<GymnastLoopCounter>().nLoops);
		Assert.True(Host.RunUntil(() => CoreScenario.ResultScreen() != null, 2000));
		// The event ends on a time limit, at 45 s since the level loaded.
		Assert.Equal(45, Time.timeSinceLevelLoad, 0);
	}

	[Fact]
	public void ToysFollowTheMouseDriftAndExplodeAtTheClick() {
		Application.LoadLevel("PhysicsToys");
		// 400,250 is right of and above the screen centre, so the follower must head that way at
		// speed 1.
		Host.MouseMove(new Vector3(400, 250, 0));
		Host.Step();
		Rigidbody follower = GameObject.Find("Follower").GetComponent<Rigidbody>();
		Assert.Equal(1, follower.velocity.magnitude, 3);
		Assert.True(follower.velocity.x > 0 && follower.velocity.y > 0);
		Rigidbody drifter = GameObject.Find("Drifter1").GetComponent<Rigidbody>();
		Vector3 drift = drifter.velocity;
		Assert.InRange(drift.x, -2, 2);
		Assert.NotEqual(Vector3.zero, drift);
		// After a click near the centre, the drifter's vertical velocity must fall. A second later
		// the follower must have stopped and its trail's minimum size must be 0.
		Host.MouseMove(new Vector3(240, 140, 0));
		Host.MouseDown(0);
		Host.Step();
		Host.MouseUp(0);
		Host.Step();
		Assert.True(drifter.velocity.y < drift.y);
		Host.RunFor(1);
		Assert.Equal(0, follower.velocity.magnitude);
		Assert.Equal(0, GameObject.Find("Follower/Trail").GetComponent<ParticleEmitter>().minSize);
	}

	[Fact]
	public void RunnerScoresTheDistanceAndACrashFreezesScoreAndTerrain() {
		Application.LoadLevel("RollingRunner");
		GameObject hero = GameObject.Find("Hero");
		IRageSpline ground = GameObject.Find("Landscape").GetComponent<RageSpline>();
		// One frame is stepped first so the landscape's 12 points exist before point 11 is read.
		Host.Step();
		float end = ground.GetPoint(11).x;
		int rebuilds = 0;
		Host.KeyDown(KeyCode.RightArrow);
		Host.RunUntil(() => {
			RunnerScenario.Roll(1);
			// A change in the last point's x marks a rebuild. Example: with an old end at 10 and a
			// new end at 20, point i must sit at 10 + i.
			if (ground.GetPoint(11).x != end) {
				// each rebuild starts at the old end, with its points evenly spaced within the range
				Assert.Equal(end, ground.GetPoint(0).x);
				end = ground.GetPoint(11).x;
				for (int i = 1; i < 11; i++) {
					Assert.Equal(ground.GetPoint(0).x + (end - ground.GetPoint(0).x) / 10 * i, ground.GetPoint(i).x, 3);
					Assert.InRange(ground.GetPoint(i).y, -3, 1);
				}
				// Each rebuild must leave exactly one polygon collider, not one more per rebuild.
				Assert.Single(GameObject.Find("Landscape").GetComponents<PolygonCollider2D>());
				rebuilds++;
			}
			return hero.transform.position.x >= 59;
		});
		Assert.True(rebuilds > 0);
		Assert.Equal(4, GameObject.Find("LandscapeBack").GetComponent<RageSpline>().GetPoint(10).y, 3);
		GUIText score = GameObject.Find("Score").GetComponent<GUIText>();
		Assert.Equal(hero.transform.position.x.ToString("F1") + " m", score.text);
		Assert.True(Camera.main.transform.position.x > 58);
		Assert.Equal(-250, Camera.main.transform.position.z, 3);
		// The first parallax layer must sit at half the camera's x, and the camera must stay at z
		// = −250.
		Assert.Equal(Camera.main.transform.position.x / 2, GameObject.Find("Parallax1").transform.position.x, 3);
		string frozen = score.text;
		// After a crash into the rock, 150 more frames must change neither the score text nor the
		// terrain's end, and nothing may be logged as an error.
		Host.Collide(hero, GameObject.Find("Rock"));
		end = ground.GetPoint(11).x;
		RunnerScenario.Roll(150);
		Assert.Equal(frozen, score.text);
		Assert.Equal(end, ground.GetPoint(11).x);
		Assert.DoesNotContain(Host.log, line => line.StartsWith("error"));
		// the wobbling splines keep their shape: the flag's in-handles and the grass points stay near where they were made
		IRageSpline flag = GameObject.Find("Flag").GetComponent<RageSpline>(), grass = GameObject.Find("Grass").GetComponent<RageSpline>();
		for (int i = 0; i < 4; i++) {
			// The flag's in-handles must stay within 1 ± 0.21, and the grass points within 5 ±
			// 0.11.
			Assert.InRange(flag.GetControlPoint(i).PointIn.y, 0.79f, 1.21f);
			Assert.InRange(grass.GetPoint(i).y, 4.89f, 5.11f);
		}
	}

	[Fact]
	public void RunnerRollsAndJumpsOnlyOnTheGround() {
		Application.LoadLevel("RollingRunner");
		GameObject hero = GameObject.Find("Hero");
		// At y = 5 the hero is in the air: right arrow spins it negative, and up arrow must not
		// lift it.
		hero.transform.position = new Vector3(0, 5, 0);
		Host.Step();
		Hold(KeyCode.RightArrow, 2);
		Hold(KeyCode.UpArrow, 2);
		Assert.True(Spin(hero) < 0);
		Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y < 0);
		// Placed half a unit above the ground height at x = 0, the hero must spin positive with D
		// and jump with W.
		hero.transform.position = new Vector3(0, RunnerScenario.GroundY(0) + 0.5f, 0);
		hero.GetComponent<Rigidbody2D>().angularVelocity = 0;
		Host.Step();
		Hold(KeyCode.D, 2);
		Assert.True(Spin(hero) > 0);
		Hold(KeyCode.W, 1);
		Assert.True(hero.GetComponent<Rigidbody2D>().velocity.y > 0);
	}
}
