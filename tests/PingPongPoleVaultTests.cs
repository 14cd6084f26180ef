/*
 * Plays the ping-pong and pole-vault scenes through scenario helpers: serves, strokes and returns
 * of given strengths, the resulting scores, the overprint's point markers, the level's pattern and
 * the tuning text, and the pole-vault success flag. M always reads the current PingPongManager,
 * Marker reads one overprint marker, and WaitService runs the clock until the next serve is due,
 * giving up after 300.
 */
using System;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class PingPongPoleVaultTests {
	public PingPongPoleVaultTests() {
		Host.Reset();
		Scenes.RegisterAll();
	}

	static PingPongManager M { get { return PingPongManager.manager; } }

	/// <summary>
	/// Builds the child name from a single digit, so it only covers markers point_00 to point_09.
	/// </summary>
	static bool Marker(int i) {
		return M.transform.Find("Overprint/point_0" + i).gameObject.activeSelf;
	}

	static void WaitService() {
		Host.RunUntil(() => M.step == PingPongManager.STEP.service, 300);
	}

	[Fact]
	public void ServeRallyAndMissedBallEndTheMatchOnceOnTheResultScreen() {
		CoreScenario.StartSingleEvent("PingPong");
		Assert.Equal(PingPongManager.STEP.service, M.step);
		Assert.False(M.ball.gameObject.activeSelf);
		PingPongScenario.TouchServePoint();
		Assert.True(M.ball.gameObject.activeSelf);
		// The exchange count starts at -1 after the touch, becomes 0 with the serve stroke and 1
		// with the first return.
		Assert.Equal(-1, M.nExchanges);
		Host.RunFor(0.2f);
		PingPongScenario.Stroke(600);
		Assert.Equal(0, M.nExchanges);
		Assert.Equal(PingPongManager.STEP.racketEnemy, M.step);
		Assert.Contains("sound: pingpong_serve", Host.log);
		PingPongScenario.Return(900);
		Assert.Equal(1, M.nExchanges);
		Assert.True(M.transform.Find("fxRally/fxRally_02").gameObject.activeSelf);
		Assert.Equal("trail_high", M.ball.trail.material.name);
		// no stroke: the ball comes back and passes the racket
		Host.RunUntil(() => M.step == PingPongManager.STEP.outside, 300);
		PingPongScenario.TouchServePoint();
		// Touching the serve point while the ball is out starts nothing: the step stays outside
		// until the match ends.
		Assert.Equal(PingPongManager.STEP.outside, M.step);
		Assert.True(Host.RunUntil(() => CoreScenario.ResultScreen() != null, 300));
		Assert.Equal(PingPongManager.STEP.end, M.step);
		Assert.Equal(AthleticEvent.STEP.over, AthleticEvent.manager.step);
		Assert.Equal(0, CoreScenario.ResultScreen().result.performance);
		Assert.False(CoreScenario.ResultScreen().result.success);
		// The end is reported once: a single result screen and no error in the log.
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(EventResultsScreen)));
		Assert.DoesNotContain(Host.log, l => l.StartsWith("error"));
	}

	[Fact]
	public void OnlyTheJumperSetsTheSuccessFlag() {
		CoreScenario.StartSingleEvent("PoleVault");
		PoleVaultSuccessCollider success = PoleVaultSuccessCollider.manager;
		// The check inside VaultTop runs before the jumper reaches the collider, and the flag must
		// still be clear there. Only the jumper's entry sets it.
		PingPongScenario.VaultTop(() => Assert.False(success.jumperEnteredCollider));
		Assert.True(success.jumperEnteredCollider);
	}

	[Fact]
	public void StrokesIntoTheNetGiveTheEnemyPointsAndItsMarkersFollowTheLead() {
		CoreScenario.StartSingleEvent("PingPong");
		PingPongScenario.Serve(600);
		PingPongScenario.Return(100);
		// A return of 100 goes into the net. The enemy scores and marker 4 lights.
		Assert.True(Marker(4));
		WaitService();
		Assert.Equal(1, M.scoreEnemy);
		// The enemy racket is hidden between points and shown again with the next serve.
		Assert.False(M.racketEnemy.gameObject.activeSelf);
		PingPongScenario.Serve(600);
		Assert.True(M.racketEnemy.gameObject.activeSelf);
		PingPongScenario.Return(100);
		Assert.True(Marker(3) && Marker(4));
		// more than one point ahead: a marker comes off the top
		PingPongScenario.Serve(600);
		PingPongScenario.Return(100);
		Assert.False(Marker(4));
		Assert.True(Marker(3));
		WaitService();
		Assert.Equal(3, M.scoreEnemy);
		Assert.Equal(0, M.scorePlayer);
	}

	[Fact]
	public void AStrokeTooFastToReturnMakesTheEnemyFailAndGivesThePlayerThePoint() {
		CoreScenario.StartSingleEvent("PingPong");
		PingPongScenario.Serve(600);
		PingPongScenario.Return(2000);
		// A return of 2000 is too fast for the enemy, so it plays its fail clip once.
		AnimationState fail = M.racketEnemy.animationPongiste[M.racketEnemy.clipAnimShotFail];
		Assert.Equal(WrapMode.Once, fail.wrapMode);
		Assert.False(Marker(8));
		// The player's marker 8 lights only once the ball's shortest flight time has passed.
		Host.RunFor(PingPongVariables.manager.minBallMvtTime + 0.1f);
		Assert.True(Marker(8));
		WaitService();
		Assert.Equal(1, M.scorePlayer);
	}

	[Fact]
	public void TheLevelPicksThePatternAndTheScenesTuningLineWinsOverTheInspectorThroughASecondInit() {
		CoreScenario.StartSingleEvent("PingPong", 2);
		// level 2 reads order lines 6 to 8; the seeded roll picks line 8
		Assert.Equal("pattern02", PingPongScenario.Pattern());
		PingPongVariables v = PingPongVariables.manager;
		// The scene's tuning line sets minBallMvtTime to 0.4 and the racket coefficient to 3.
		Assert.Contains("minBallMvtTime =  0.4 // shortest flight of the ball, in seconds\n", v.VARIABLES);
		Assert.Equal(3, v.coefSpeedRacketFollowFinger);
		// A second Init rewrites the tuning text, and the coefficient read from it stays 3.
		M.Init();
		Assert.Contains("minBallMvtTime =  0.4 0.4 // shortest", v.VARIABLES);
		Assert.Equal(3, v.coefSpeedRacketFollowFinger);
	}
}
