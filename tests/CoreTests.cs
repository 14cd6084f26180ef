/*
 * Drives the game core through whole scenes on the test host: the event catalogue, single and
 * challenge sessions with their result and session screens, scoring, media loading and download,
 * the level banner, the FPS counter, the MD5 digest and the MAC readout. Every class in the shared
 * "engine" collection works on the same global host, so they never run in parallel. Time moves
 * only through Host.Step, RunFor and RunUntil. Every assertion about animations, sounds or the log
 * therefore depends on how far the clock was run first.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static CoreScenario;

[Collection("engine")]
public class CoreTests {
	/// <summary>
	/// xUnit builds a new instance for each fact, so this reset and scene registration run before
	/// every test. Without the reset, static managers and Host.log would carry over from the
	/// previous test.
	/// </summary>
	public CoreTests() {
		Host.Reset();
		Scenes.RegisterAll();
	}

	[Fact]
	public void CatalogueIsReadFromTheXml() {
		CoreScenario.Boot();
		// This is the live list of setups. The availability calls further down change these same
		// entries, which is why the later assertions read this list again without fetching it
		// anew.
		List<AthleticEventsSetup.EventSetup> events = AthleticEventsSetup.manager.listEventSetups;
		Assert.Equal(9, events.Count);
		// Each event's scene shares its name, which is what the session tests rely on when they
		// compare Application.loadedLevelName with sceneName.
		Assert.All(events, e => Assert.Equal(e.eventName, e.sceneName));
		AthleticEventsSetup.EventSetup hammer = Setup("HammerThrow");
		Assert.Equal(ScreenOrientation.LandscapeLeft, hammer.screenOrientation);
		Assert.Equal(AthleticEventsSetup.RECORD.distance, hammer.recordType);
		Assert.Equal(AthleticEventsSetup.COUNTDOWNPOS.middle, hammer.countdownPosition);
		// One objective per level, from level 1 to 3. A level 2 session is therefore judged
		// against 55.
		Assert.Equal(new float[] { 40, 55, 70 }, hammer.listObjectiveSetups.ConvertAll(o => o.objective));
		Assert.Equal(86.74f, hammer.maxObjective);
		Assert.Equal(60, Setup("Skeet").listObjectiveSetups[2].limitedTime);
		AthleticEventsSetup.manager.SetEventMediaAvailability("HammerThrow", true);
		// Only HammerThrow has been flagged, so every other event starts out without media.
		Assert.Single(events, e => e.mediaAssetBundleIsAvailable);
		AthleticEventsSetup.manager.SetAllEventsMediaAvailability(true);
		Assert.True(events.TrueForAll(e => e.mediaAssetBundleIsAvailable));
		// A catalogue built from empty XML yields no events and logs the warning checked on the
		// next line.
		Assert.Empty(CoreScenario.EmptyCatalogue().listEventSetups);
		Assert.Contains("warning: AthleticEventsSetup: XML settings in event is EMPTY", Host.log);
	}

	[Fact]
	public void SingleEventSessionGoesFromEventToResultToSessionAndReplays() {
		// Level 2 of HammerThrow, whose objective is 55.
		CoreScenario.StartSingleEvent("HammerThrow", 2);
		Assert.True(AthleticEvent.manager.beginEvent);
		CoreScenario.PlayEvent();
		EventResultsScreen screen = CoreScenario.ResultScreen();
		Assert.True(screen.result.success);
		Assert.Equal(2, screen.result.level);
		Assert.Equal(2, screen.result.medal);
		// The first success at this level earns the first-time bonus of 40 on top of the 20
		// objective points. The next test shows that a repeat success gets 0 for it.
		Assert.Equal(new int[] { 20, 40, 25 }, new int[] { screen.result.objectivePts, screen.result.objectiveFirstTimePts, screen.result.recordBeatenPts });
		// The medals are revealed over time, so four seconds are run before medalsGO[1], the
		// second medal, is checked.
		Host.RunFor(4);
		Assert.True(screen.medalsGO[1].activeSelf);
		Assert.Contains("sound: winLevel", Host.log);
		// The first tap ends the result screen and the second opens the session screen.
		CoreScenario.TapTwice();
		Assert.Null(CoreScenario.ResultScreen());
		EventSessionScreen session = CoreScenario.SessionScreen();
		Assert.True(session.resultSession.success);
		Assert.Equal(2, session.resultSession.medal);
		Host.RunFor(4);
		Assert.Contains("sound: medal2", Host.log);
		Assert.True(session.transform.Find("ScoreBox").gameObject.activeSelf);
		// Replay restarts the same one-event chain, so the index is back at 0.
		MenuScenario.Tap("Replay");
		CoreScenario.WaitEventStart();
		Assert.Null(CoreScenario.SessionScreen());
		Assert.True(AthleticEvent.manager.beginEvent);
		Assert.Equal(0, GameManager.manager.indexCurrEvent);
	}

	[Fact]
	public void PointsAndMedalFollowTheObjectives() {
		CoreScenario.StartSingleEvent("HammerThrow", 2);
		CoreScenario.PlayEvent();
		CoreScenario.Replay();
		CoreScenario.PlayEvent();
		AthleticEventsSetup.Result second = CoreScenario.ResultScreen().result;
		Assert.True(second.success);
		// Same level, second success: the objective points and medal repeat, but the first-time
		// bonus is 0.
		Assert.Equal(new int[] { 20, 0, 2 }, new int[] { second.objectivePts, second.objectiveFirstTimePts, second.medal });
		CoreScenario.Replay();
		HammerScenario.SpinAndRelease(3, 90);
		HammerScenario.FlyUntilLanding();
		Host.RunUntil(() => CoreScenario.ResultScreen() != null, 300);
		AthleticEventsSetup.Result failed = CoreScenario.ResultScreen().result;
		Assert.False(failed.success);
		// A throw released at 90 degrees fails. It still scores 4 objective points, with no bonus,
		// no record points and medal 0.
		Assert.Equal(new int[] { 4, 0, 0, 0 }, new int[] { failed.objectivePts, failed.objectiveFirstTimePts, failed.recordBeatenPts, failed.medal });
	}

	[Fact]
	public void ChallengeChainsThreeEventsAndIsWonWithThreeVictories() {
		CoreScenario.Boot();
		// With no event media available, the challenge does not start: the chain stays empty, no
		// mode is set and the Boot scene stays loaded.
		GameManager.manager.StartChallengeSession();
		Assert.Empty(GameManager.manager.listChainEvents);
		Assert.Equal(GameModesManager.GAME_MODES.none, GameModesManager.manager.currGameMode);
		Assert.Equal("Boot", Application.loadedLevelName);
		string[] withMedia = { "FootballJuggling", "HammerThrow", "Hurdles110m" };
		foreach (string eventName in withMedia)
			AthleticEventsSetup.manager.SetEventMediaAvailability(eventName, true);
		GameManager.manager.StartChallengeSession();
		// The chain holds exactly the three events with media. The sets are compared because the
		// order is not fixed.
		Assert.Equal(new HashSet<string>(withMedia), new HashSet<string>(GameManager.manager.listChainEvents.ConvertAll(e => e.eventName)));
		int points = 0;
		for (int i = 0; i < 3; i++) {
			CoreScenario.WaitEventStart();
			Assert.Equal(i, GameManager.manager.indexCurrEvent);
			Assert.Equal(GameManager.manager.listChainEvents[i].sceneName, Application.loadedLevelName);
			CoreScenario.PlayEvent();
			AthleticEventsSetup.Result r = CoreScenario.ResultScreen().result;
			// Sums each event's three point kinds, so the session total can be checked against the
			// sum below.
			points += r.objectivePts + r.objectiveFirstTimePts + r.recordBeatenPts;
			CoreScenario.TapTwice();
		}
		AthleticEventsSetup.ResultSession session = CoreScenario.SessionScreen().resultSession;
		Assert.Equal(3, session.nEvents);
		Assert.Equal(3, session.nVictories);
		Assert.Equal(points, session.totalPoints);
		Assert.True(session.success);
	}

	[Fact]
	public void MediaRegistryAndEventStartOnceMediaAreReady() {
		CoreScenario.Boot();
		GameManager.manager.StartSingleEventSession(Setup("JavelinThrow"), 1);
		// The event does not begin on the call itself. It begins only after the next frame, once
		// the media have been loaded.
		Assert.False(AthleticEvent.manager.beginEvent);
		Host.Step();
		Assert.Equal("Prefab_Thrower", MediaManager.manager.GetMedia("Prefab_Thrower").name);
		Assert.NotNull(GameObject.Find("Prefab_Thrower(Clone)"));
		// The loader disables itself once the media are registered and instantiated.
		Assert.False(UnityEngine.Object.FindObjectOfType<LoadMediaManager>().enabled);
		Assert.True(AthleticEvent.manager.beginEvent);
		GameObject twice = Host.Prefab("prop_twice");
		// Registering the same prefab twice hits the registry's name key twice. Dictionary.Add
		// then throws the duplicate-key ArgumentException that appears in the log.
		Host.Build(() => CoreScenario.Media(twice, twice));
		Host.Step();
		Assert.Contains(Host.log, l => l.StartsWith("error: ArgumentException: An item with the same key has already been added. Key: prop_twice"));
	}

	[Fact]
	public void LevelNotificationShowsTheLevelThenGoes() {
		CoreScenario.Boot();
		GameManager.manager.StartSingleEventSession(Setup("GroundGym"), 4);
		LevelNotification notification = UnityEngine.Object.FindObjectOfType<LevelNotification>();
		// Level 4 was requested, yet the banner shows level 3.
		Assert.Equal(3, notification.level);
		Host.Step();
		Assert.Equal(500, notification.medalsGO[0].transform.localPosition.y);
		Assert.False(notification.medalsGO[2].transform.Find("Sprite_Stars").particleEmitter.emit);
		Host.RunFor(0.7f);
		Assert.Equal(Vector3.one, notification.background.localScale);
		Assert.True(notification.medalsGO[2].transform.Find("Sprite_Stars").particleEmitter.emit);
		// Worked case for level 3: 500 + (3 - 1) / 5 + 0.5 = 500.9.
		Assert.Equal(500 + (3 - 1) / 5f + 0.5f, notification.medalsGO[2].transform.localPosition.y, 3);
		Host.RunFor(1.1f);
		// Unity's overloaded == reports a destroyed component as null, so this proves the banner
		// was destroyed after about 1.8 s.
		Assert.True(notification == null);
	}

	[Fact]
	public void MediaDownloadRegistersTheBundlesPrefabs() {
		// STACK_NUMBER is static and ends up as the s parameter of the request. It is set back to
		// 0 afterwards so later tests see the default.
		AthleticEventsSetup.STACK_NUMBER = 1;
		using (CoreScenario.MediaServer server = new CoreScenario.MediaServer("ok")) {
			CoreScenario.FetchMedia(server, false);
			Assert.Contains("/?s=1&e=0&se=0&l=0", server.requests);
		}
		AthleticEventsSetup.STACK_NUMBER = 0;
		// The downloaded bundle registers its three prefabs in this order.
		Assert.Equal(new List<string> { "prefab_javelin", "prefab_chicken", "prefab_stadium" }, MediaManager.manager.listMedias.ConvertAll(m => m.name));
	}

	[Fact]
	public void AMissingMediaConfigFallsBackToTheDefault() {
		using (CoreScenario.MediaServer server = new CoreScenario.MediaServer("missing")) {
			// With no media config on the server, passing true makes the fetch fall back to the
			// default pack path. The second fetch, without that flag, registers nothing.
			CoreScenario.FetchMedia(server, true);
			Assert.Contains("/Standalone_SportEventsPack", server.requests);
		}
		Assert.Equal("prefab_stadium", MediaManager.manager.listMedias[0].name);
		// Clears the registry filled by the first fetch, so the empty check below sees only the
		// second fetch.
		Host.Reset();
		using (CoreScenario.MediaServer server = new CoreScenario.MediaServer("missing"))
			CoreScenario.FetchMedia(server, false);
		Assert.Empty(MediaManager.manager.listMedias);
	}

	[Fact]
	public void FpsCounterMeasuresTheFrameRateAndCheckFpsReadsIt() {
		// The frame delta is host-wide, so it is saved here and restored before the football part
		// runs.
		float frameDeltaTime = Host.frameDeltaTime;
		Host.frameDeltaTime = 1f / 60;
		CoreScenario.BuildFpsCounter();
		Host.RunFor(1.2f);
		Host.frameDeltaTime = frameDeltaTime;
		// At 1/60 s per frame, 1.2 s of frames gives a measured 60 fps.
		Assert.Equal(60, FpsCounter.fps, 0);
		Assert.Contains("gui: 60.0 FPS", Host.log);
		CoreScenario.StartSingleEvent("FootballJuggling");
		Host.RunFor(8);
		Assert.Contains("log: CheckFPS: 30.0 fps", Host.log);
	}

	[Fact]
	public void Md5GivesTheStandardDigestOfInputFedInParts() {
		string[][] vectors = { new[] { "", "d41d8cd98f00b204e9800998ecf8427e" }, new[] { "message digest", "f96b697d7cb7938d525a2f31aaf161d0" },
			new[] { "12345678901234567890123456789012345678901234567890123456789012345678901234567890", "57edf4a22be3c955ac49da2e2107b67a" } };
		foreach (string[] v in vectors) {
			MD5.MD5 md5 = new MD5.MD5();
			md5.init();
			// The input is split in two to check that update carries a partial block into the next
			// call. For the empty vector, both halves are empty.
			int half = v[0].Length / 2;
			md5.update(v[0].Substring(0, half).ToCharArray(), (ulong)half);
			md5.update(v[0].Substring(half).ToCharArray(), (ulong)(v[0].Length - half));
			md5.md5final();
			// The digest is read from the private lngState words through reflection.
			ulong[] state = (ulong[])typeof(MD5.MD5).GetField("lngState", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(md5);
			string digest = "";
			for (int i = 0; i < 16; i++)
				digest += ((state[i / 4] >> (8 * (i % 4))) & 0xff).ToString("x2");
			Assert.Equal(v[1], digest);
		}
	}

	[Fact]
	public void MacAddressIsShown() {
		Host.Build(() => new GameObject("MAC_Address").AddComponent<MAC_Address>().debug = true);
		Host.Step();
		// With debug set, the component draws the address as 12 uppercase hex digits.
		Assert.Contains(Host.log, l => Regex.IsMatch(l, "^gui: MAC : [0-9A-F]{12}$"));
	}
}
