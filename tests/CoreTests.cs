using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static CoreScenario;

[Collection("engine")]
public class CoreTests {
	public CoreTests() {
		Host.Reset();
		Scenes.RegisterAll();
	}

	[Fact]
	public void C1_CatalogueIsReadFromTheXml() {
		CoreScenario.Boot();
		List<AthleticEventsSetup.EventSetup> events = AthleticEventsSetup.manager.listEventSetups;
		Assert.Equal(9, events.Count);
		Assert.All(events, e => Assert.Equal(e.eventName, e.sceneName));
		AthleticEventsSetup.EventSetup hammer = Setup("HammerThrow");
		Assert.Equal(ScreenOrientation.LandscapeLeft, hammer.screenOrientation);
		Assert.Equal(AthleticEventsSetup.RECORD.distance, hammer.recordType);
		Assert.Equal(AthleticEventsSetup.COUNTDOWNPOS.middle, hammer.countdownPosition);
		Assert.Equal(new float[] { 40, 55, 70 }, hammer.listObjectiveSetups.ConvertAll(o => o.objective));
		Assert.Equal(86.74f, hammer.maxObjective);
		Assert.Equal(60, Setup("Skeet").listObjectiveSetups[2].limitedTime);
		AthleticEventsSetup.manager.SetEventMediaAvailability("HammerThrow", true);
		Assert.Single(events, e => e.mediaAssetBundleIsAvailable);
		AthleticEventsSetup.manager.SetAllEventsMediaAvailability(true);
		Assert.True(events.TrueForAll(e => e.mediaAssetBundleIsAvailable));
	}

	[Fact]
	public void EmptyCatalogueWarnsAndLoadsNothing() {
		AthleticEventsSetup empty = CoreScenario.EmptyCatalogue();
		Assert.Contains("warning: AthleticEventsSetup: XML settings in event is EMPTY", Host.log);
		Assert.Empty(empty.listEventSetups);
	}

	[Fact]
	public void C2_SingleEventSessionGoesFromEventToResultToSessionAndReplays() {
		CoreScenario.StartSingleEvent("GroundGym", 2);
		Assert.True(AthleticEvent.manager.beginEvent);
		CoreScenario.Finish(8.5f);
		EventResultsScreen screen = CoreScenario.ResultScreen();
		Assert.True(screen.result.success);
		Assert.Equal(2, screen.result.level);
		Assert.Equal(2, screen.result.medal);
		Host.RunFor(4);
		Assert.True(screen.medalsGO[1].activeSelf);
		Assert.Contains("sound: winLevel", Host.log);
		CoreScenario.TapTwice();
		Assert.Null(CoreScenario.ResultScreen());
		EventSessionScreen session = CoreScenario.SessionScreen();
		Assert.True(session.resultSession.success);
		Assert.Equal(2, session.resultSession.medal);
		Host.RunFor(4);
		Assert.Contains("sound: medal2", Host.log);
		session.SendMessage("ReplayButtonHasBeenHit");
		CoreScenario.WaitEventStart();
		Assert.Null(CoreScenario.SessionScreen());
		Assert.True(AthleticEvent.manager.beginEvent);
		Assert.Equal(0, GameManager.manager.indexCurrEvent);
	}

	/// <summary>Closes the result screen, replays from the session screen and finishes with that performance.</summary>
	static AthleticEventsSetup.Result ReplayAndFinish(float performance) {
		GameManager.manager.ResultScreenHasFinished(Setup("GroundGym"), true);
		CoreScenario.SessionScreen().SendMessage("ReplayButtonHasBeenHit");
		CoreScenario.WaitEventStart();
		CoreScenario.Finish(performance);
		return CoreScenario.ResultScreen().result;
	}

	[Fact]
	public void PointsAndMedalFollowTheObjectives() {
		CoreScenario.StartSingleEvent("GroundGym", 2);
		CoreScenario.Finish(8.5f);
		AthleticEventsSetup.Result first = CoreScenario.ResultScreen().result;
		Assert.Equal(new int[] { 20, 40, 25 }, new int[] { first.objectivePts, first.objectiveFirstTimePts, first.recordBeatenPts });
		AthleticEventsSetup.Result second = ReplayAndFinish(11);
		Assert.Equal(3, second.medal);
		Assert.Equal(new int[] { 20, 0, 25 }, new int[] { second.objectivePts, second.objectiveFirstTimePts, second.recordBeatenPts });
		AthleticEventsSetup.Result failed = ReplayAndFinish(7);
		Assert.False(failed.success);
		Assert.Equal(new int[] { 4, 0, 0, 0 }, new int[] { failed.objectivePts, failed.objectiveFirstTimePts, failed.recordBeatenPts, failed.medal });
	}

	[Fact]
	public void TimeEventsAreWonBelowTheObjective() {
		CoreScenario.StartSingleEvent("Hurdles110m", 1);
		CoreScenario.Finish(14);
		AthleticEventsSetup.Result result = CoreScenario.ResultScreen().result;
		Assert.True(result.success);
		Assert.Equal(2, result.medal);
		Assert.Equal(16, result.objective);
	}

	[Fact]
	public void RepeatedTapDoesNotFinishTheResultScreenTwice() {
		CoreScenario.StartSingleEvent("GroundGym", 1);
		CoreScenario.Finish(6);
		GameManager.manager.ResultScreenHasFinished(Setup("GroundGym"), true);
		GameManager.manager.ResultScreenHasFinished(Setup("GroundGym"), true);
		Host.Step();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<EventSessionScreen>());
	}

	/// <summary>Plays a level-1 challenge drawn from the three events given media, each on its scene as its area plays it;
	/// returns the session and the points the result screens gave.</summary>
	static AthleticEventsSetup.ResultSession PlayChallenge(out int points, params string[] withMedia) {
		CoreScenario.Boot();
		foreach (string eventName in withMedia)
			AthleticEventsSetup.manager.SetEventMediaAvailability(eventName, true);
		GameManager.manager.StartChallengeSession();
		Assert.Equal(new HashSet<string>(withMedia), new HashSet<string>(GameManager.manager.listChainEvents.ConvertAll(e => e.eventName)));
		points = 0;
		for (int i = 0; i < 3; i++) {
			CoreScenario.WaitEventStart();
			Assert.Equal(i, GameManager.manager.indexCurrEvent);
			Assert.Equal(GameManager.manager.listChainEvents[i].sceneName, Application.loadedLevelName);
			CoreScenario.PlayEvent();
			AthleticEventsSetup.Result r = CoreScenario.ResultScreen().result;
			points += r.objectivePts + r.objectiveFirstTimePts + r.recordBeatenPts;
			CoreScenario.TapTwice();
		}
		return CoreScenario.SessionScreen().resultSession;
	}

	[Fact]
	public void C3_ChallengeChainsThreeEventsAndIsWonWithThreeVictories() {
		int points;
		AthleticEventsSetup.ResultSession session = PlayChallenge(out points, "FootballJuggling", "HammerThrow", "Hurdles110m");
		Assert.Equal(3, session.nEvents);
		Assert.Equal(3, session.nVictories);
		Assert.Equal(points, session.totalPoints);
		Assert.True(session.success);
	}

	[Fact]
	public void ChallengeIsLostBelowTheObjectivePointsAndVictories() {
		int points;
		AthleticEventsSetup.ResultSession session = PlayChallenge(out points, "HammerThrow", "Hurdles110m", "GroundGym");
		Assert.Equal(2, session.nVictories);
		Assert.Equal(points, session.totalPoints);
		Assert.InRange(session.totalPoints, 1, 149);
		Assert.False(session.success);
	}

	[Fact]
	public void C4_MediaRegistryAndEventStartOnceMediaAreReady() {
		CoreScenario.Boot();
		GameManager.manager.StartSingleEventSession(Setup("JavelinThrow"), 1);
		Assert.False(AthleticEvent.manager.beginEvent);
		Host.Step();
		Assert.Equal("Prefab_Thrower", MediaManager.manager.GetMedia("Prefab_Thrower").name);
		Assert.NotNull(GameObject.Find("Prefab_Thrower(Clone)"));
		Assert.False(UnityEngine.Object.FindObjectOfType<LoadMediaManager>().enabled);
		Assert.True(AthleticEvent.manager.beginEvent);
		MediaManager.manager.listMedias.Add(MediaManager.manager.listMedias[0]);
		Assert.Throws<ArgumentException>(() => MediaManager.manager.MediaManagerIsReady());
	}

	[Fact]
	public void C6_LevelNotificationShowsTheLevelThenGoes() {
		CoreScenario.Boot();
		GameManager.manager.StartSingleEventSession(Setup("GroundGym"), 2);
		LevelNotification notification = UnityEngine.Object.FindObjectOfType<LevelNotification>();
		Assert.Equal(2, notification.level);
		Host.Step();
		Assert.Equal(500, notification.medalsGO[0].transform.localPosition.y);
		Assert.False(notification.medalsGO[1].transform.Find("Sprite_Stars").particleEmitter.emit);
		Host.RunFor(0.7f);
		Assert.Equal(Vector3.one, notification.background.localScale);
		Assert.True(notification.medalsGO[1].transform.Find("Sprite_Stars").particleEmitter.emit);
		Assert.Equal(500 + (3 - 1) / 5f + 0.5f, notification.medalsGO[1].transform.localPosition.y, 3);
		Host.RunFor(1.1f);
		Assert.True(notification == null);
	}

	[Fact]
	public void C5_MediaDownloadRegistersTheBundlesPrefabs() {
		AthleticEventsSetup.STACK_NUMBER = 1;
		using (CoreScenario.MediaServer server = new CoreScenario.MediaServer("ok")) {
			CoreScenario.FetchMedia(server, false);
			Assert.Contains("/?s=1&e=0&se=0&l=0", server.requests);
		}
		AthleticEventsSetup.STACK_NUMBER = 0;
		Assert.Equal(new List<string> { "prefab_javelin", "prefab_chicken", "prefab_stadium" }, MediaManager.manager.listMedias.ConvertAll(m => m.name));
	}

	[Fact]
	public void MediaConfigErrorNodeIsShownAndAMissingConfigFallsBackToTheDefault() {
		using (CoreScenario.MediaServer server = new CoreScenario.MediaServer("error"))
			Assert.Contains(CoreScenario.FetchMedia(server, false), t => t.Contains("MESSAGE = unknown level"));
		Host.Reset();
		using (CoreScenario.MediaServer server = new CoreScenario.MediaServer("missing")) {
			CoreScenario.FetchMedia(server, true);
			Assert.Contains("/Standalone_SportEventsPack", server.requests);
		}
		Assert.Equal("prefab_stadium", MediaManager.manager.listMedias[0].name);
		Host.Reset();
		using (CoreScenario.MediaServer server = new CoreScenario.MediaServer("missing"))
			CoreScenario.FetchMedia(server, false);
		Assert.Empty(MediaManager.manager.listMedias);
	}

	[Fact]
	public void C7_FpsCounterMeasuresTheFrameRateAndCheckFpsReadsIt() {
		float frameDeltaTime = Host.frameDeltaTime;
		Host.frameDeltaTime = 1f / 60;
		CoreScenario.BuildFpsCounter();
		Host.RunFor(1.2f);
		Host.frameDeltaTime = frameDeltaTime;
		Assert.Equal(60, FpsCounter.fps, 0);
		Assert.Contains("gui: 60.0 FPS", Host.log);
		CoreScenario.StartSingleEvent("FootballJuggling");
		Host.RunFor(8);
		Assert.Contains("log: CheckFPS: 30.0 fps", Host.log);
	}

	[Fact]
	public void C8_MacAddressIsShown() {
		Host.Build(() => new GameObject("MAC_Address").AddComponent<MAC_Address>().debug = true);
		Host.Step();
		Assert.Contains(Host.log, l => l.StartsWith("gui: MAC : "));
	}
}
