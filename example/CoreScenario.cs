// Core area of the start: the pieces the scene builders share (children, clips, media managers, cameras), the Boot
// scene (the persistent managers), the session start the event scenes use, and the scenarios of the events catalogue,
// the sessions, the media registry and download, the level notification, the FPS counter and the MAC address display.
using System;
using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class CoreScenario {
	/// <summary>A new object of that name under parent; it keeps its place in the world, as parenting does in the engine.</summary>
	public static GameObject Child(GameObject parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A new object of that name under parent, at that local position.</summary>
	public static GameObject Child(GameObject parent, string name, float x, float y, float z = 0) {
		GameObject go = Child(parent, name);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>An Animation on go with a state for each clip name and length given.</summary>
	public static Animation Clips(GameObject go, params object[] nameLengths) {
		Animation animation = go.AddComponent<Animation>();
		for (int i = 0; i < nameLengths.Length; i += 2)
			animation.AddState((string)nameLengths[i], (float)nameLengths[i + 1]);
		return animation;
	}

	/// <summary>The GFXManager of a scene, with the GlobalMediaManager that holds these prefabs by their names.</summary>
	public static GlobalMediaManager GlobalMedia(params GameObject[] prefabs) {
		GameObject go = new GameObject("GFXManager");
		go.AddComponent<GFXManager>();
		GlobalMediaManager globalMedia = go.AddComponent<GlobalMediaManager>();
		globalMedia.listMedias = new List<GameObject>(prefabs).ConvertAll(p => new GlobalMediaManager.MEDIA { name = p.name, prefab = p });
		globalMedia.listMediasAudio = new List<GlobalMediaManager.MEDIA_AUDIO>();
		return globalMedia;
	}

	/// <summary>What every event scene holds for its media: the MediaManager with these prefabs by their names, and the
	/// LoadMediaManager that, on the first frame, tells it and then the event that the media are ready.</summary>
	public static MediaManager Media(params GameObject[] prefabs) {
		MediaManager mediaManager = new GameObject("MediaManager").AddComponent<MediaManager>();
		mediaManager.listMedias = new List<GameObject>(prefabs).ConvertAll(p => new MediaManager.MEDIA { name = p.name, prefab = p });
		mediaManager.listMediasAudio = new List<MediaManager.MEDIA_AUDIO>();
		new GameObject("LoadMediaManager").AddComponent<LoadMediaManager>();
		return mediaManager;
	}

	/// <summary>The GUI camera of an event scene with the HUD (a tk2d UI item) under it, and the main light, off.</summary>
	public static GameObject OrthoCamera(bool orthographic) {
		GameObject orthoCamera = new GameObject("OrthoCamera");
		orthoCamera.AddComponent<Camera>().orthographic = orthographic;
		Child(orthoCamera, "HUD").AddComponent<tk2dUIItem>();
		new GameObject("MainLight").AddComponent<Light>().enabled = false;
		return orthoCamera;
	}

	/// <summary>The scene's main camera ("Main Camera", tagged MainCamera) at that position.</summary>
	public static Camera MainCamera(float x, float y, float z) {
		GameObject cameraGO = new GameObject("Main Camera");
		cameraGO.tag = "MainCamera";
		cameraGO.transform.position = new Vector3(x, y, z);
		return cameraGO.AddComponent<Camera>();
	}

	/// <summary>One animated element of a result screen: a FacebookExternalIcon (with a Camera, which the session
	/// screen reads on every element outside the title) in a group of its own name.</summary>
	static Transform Element(GameObject group, string name, string msgName) {
		GameObject go = Child(group, name);
		go.transform.localScale = Vector3.one;
		FacebookExternalIcon icon = go.AddComponent<FacebookExternalIcon>();
		icon.msgName = msgName;
		icon.durationCoefToNextSwing = 1;
		go.AddComponent<Camera>().orthographicSize = 1;
		go.AddComponent<MeshRenderer>();
		return go.transform;
	}

	static EventResultsScreen.GUIAnimationEvent ResultGroup(GameObject screen, string name, params string[] msgNames) {
		GameObject group = Child(screen, name);
		EventResultsScreen.GUIAnimationEvent anim = new EventResultsScreen.GUIAnimationEvent();
		anim.msgName = name;
		anim.transforms = new List<Transform>();
		foreach (string msgName in msgNames)
			anim.transforms.Add(Element(group, name == "ScreenTitle" ? "ScreenTitle" : msgName, msgName));
		return anim;
	}

	static EventSessionScreen.GUIAnimationEvent SessionGroup(GameObject screen, string name, params string[] msgNames) {
		EventResultsScreen.GUIAnimationEvent r = ResultGroup(screen, name, msgNames);
		EventSessionScreen.GUIAnimationEvent anim = new EventSessionScreen.GUIAnimationEvent();
		anim.msgName = r.msgName;
		anim.transforms = r.transforms;
		return anim;
	}

	static GameObject[] Medals(GameObject parent) {
		GameObject[] medals = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			medals[i] = Child(parent, "Medal" + (i + 1));
			Child(medals[i], "Sprite_Stars").AddComponent<ParticleEmitter>();
		}
		return medals;
	}

	static GameObject LoadingScreenPrefab(string name) {
		GameObject screen = Host.Prefab(name);
		GameObject notificationGO = Child(screen, "LevelNotification");
		LevelNotification notification = notificationGO.AddComponent<LevelNotification>();
		notification.durationAnimateIn = 0.5f;
		notification.durationAnimateStay = 1;
		notification.backgroundTargetHeight = 3;
		notification.background = Child(notificationGO, "Background").transform;
		notification.background.gameObject.AddComponent<MeshRenderer>();
		notification.medalsGO = Medals(notificationGO);
		return screen;
	}

	static GameObject ResultScreenPrefab(string name) {
		GameObject screen = Host.Prefab(name);
		EventResultsScreen results = screen.AddComponent<EventResultsScreen>();
		results.listGUIAnimsSuccess = new List<EventResultsScreen.GUIAnimationEvent> { ResultGroup(screen, "ScreenTitle", "result_title"),
			ResultGroup(screen, "Medal", "result_medal1", "result_medal2", "result_medal3"), ResultGroup(screen, "New", "result_new"),
			ResultGroup(screen, "ScoreBox", "result_objective_points", "result_record") };
		// The fail list has elements of its own: the screen takes the scale of every listed element as its target once per list.
		results.listGUIAnimsFail = new List<EventResultsScreen.GUIAnimationEvent> { ResultGroup(screen, "ScreenTitle", "result_title"),
			ResultGroup(screen, "ScoreBox", "result_objective_points") };
		results.medalsGO = Medals(screen);
		results.newMsgGO = Child(screen, "NewMsg");
		results.iconLevelGO = Child(screen, "IconLevel");
		results.durationSwing = 0.4f;
		return screen;
	}

	static GameObject SessionScreenPrefab(string name) {
		GameObject screen = Host.Prefab(name);
		screen.AddComponent<Camera>().orthographicSize = 10;
		EventSessionScreen session = screen.AddComponent<EventSessionScreen>();
		session.listGUIAnimsSuccess = new List<EventSessionScreen.GUIAnimationEvent> { SessionGroup(screen, "ScreenTitle", "result_title"),
			SessionGroup(screen, "Medal", "result_medal1", "result_medal2", "result_medal3"), SessionGroup(screen, "ScoreBox", "result_total_points") };
		session.listGUIAnimsFail = new List<EventSessionScreen.GUIAnimationEvent> { SessionGroup(screen, "ScreenTitle", "result_title"),
			SessionGroup(screen, "ScoreBox", "result_total_points") };
		session.medalsGO = Medals(screen);
		MenuScenario.Button(screen, "Replay", session, "ReplayButtonHasBeenHit");
		session.logoSizeCoef = 0.8f;
		session.durationSwing = 0.3f;
		session.durationPauseBetweenSwings = 0.2f;
		return screen;
	}

	/// <summary>The persistent managers, on one object that GameManager keeps across scenes.</summary>
	[SceneBuilder("Boot")]
	public static void BuildBoot() {
		GameObject go = new GameObject("Managers");
		GameManager gameManager = go.AddComponent<GameManager>();
		gameManager.nEventsPerColumn = 5;
		gameManager.eventLoadingScreenHorizontalGOPrefab = LoadingScreenPrefab("LoadingScreenHorizontal");
		gameManager.eventLoadingScreenVerticalGOPrefab = LoadingScreenPrefab("LoadingScreenVertical");
		gameManager.eventResultScreenHorizontalGOPrefab = ResultScreenPrefab("ResultScreenHorizontal");
		gameManager.eventResultScreenVerticalGOPrefab = ResultScreenPrefab("ResultScreenVertical");
		gameManager.eventResultSessionScreenHorizontalGOPrefab = SessionScreenPrefab("SessionScreenHorizontal");
		gameManager.eventResultSessionScreenVerticalGOPrefab = SessionScreenPrefab("SessionScreenVertical");
		AthleticEventsSetup setup = go.AddComponent<AthleticEventsSetup>();
		setup.listEventSetups = new List<AthleticEventsSetup.EventSetup>();
		setup.xmlAthleticEventsSetup = Resources.Load<TextAsset>("AthleticEventsSetup");
		GameModesManager gameModes = go.AddComponent<GameModesManager>();
		GameModesManager.GameMode challenge = new GameModesManager.GameMode();
		challenge.gameMode = GameModesManager.GAME_MODES.challenge;
		challenge.modeTitleLANG = "MODE_CHALLENGE";
		challenge.nEvents = new int[] { 3, 4, 5 };
		challenge.objectivePts = 150;
		challenge.objectiveVictories = 3;
		gameModes.listGameModes = new List<GameModesManager.GameMode> { challenge };
		go.AddComponent<PlayerManager>();
		SoundEffectsManager sfx = go.AddComponent<SoundEffectsManager>();
		sfx.winLevel = new AudioClip("winLevel");
		sfx.looseLevel = new AudioClip("looseLevel");
		sfx.medal1 = new AudioClip("medal1");
		sfx.medal2 = new AudioClip("medal2");
		sfx.medal3 = new AudioClip("medal3");
		sfx.ballHitsFloor = new AudioClip("ballHitsFloor");
		sfx.bounceOnRacket = new AudioClip("bounceOnRacket");
		sfx.jugglingWithBall = new AudioClip("jugglingWithBall");
		go.AddComponent<MusicManagerSimple>();
		go.AddComponent<SoundsManager>();
		go.AddComponent<LangManager>();
		go.AddComponent<vp_GUIManager>();
		go.AddComponent<FpsCounter>().updateInterval = 0.5f;
	}

	/// <summary>Loads Boot (the persistent managers) unless they are there.</summary>
	public static void Boot() {
		if (GameManager.manager == null)
			Application.LoadLevel("Boot");
	}

	/// <summary>The catalogue's setup of that event.</summary>
	public static AthleticEventsSetup.EventSetup Setup(string eventName) {
		return AthleticEventsSetup.manager.listEventSetups.Find(e => e.eventName == eventName);
	}

	/// <summary>Starts a single-event session of that event at that level and steps until the event has started.</summary>
	public static void StartSingleEvent(string eventName, int level = 1) {
		Boot();
		GameManager.manager.StartSingleEventSession(Setup(eventName), level);
		WaitEventStart();
	}

	/// <summary>Starts a single-event session of that event at that level and returns the scene's T (its event, its player).</summary>
	public static T StartSingleEvent<T>(string eventName, int level = 1) where T : UnityEngine.Object {
		StartSingleEvent(eventName, level);
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	/// <summary>Steps until the loaded event has run its Start and got MediaManagerIsReady.</summary>
	public static void WaitEventStart() {
		Host.RunUntil(() => AthleticEvent.manager != null);
		Host.Step();
	}

	/// <summary>Plays the event in play to its end as its area's scenario does: the race run with the jumps in time, the
	/// hammer spun 3 s and let go facing the field, the ball juggled; gymnastics and skeet run out their limited time.</summary>
	public static void PlayEvent() {
		if (AthleticEvent.manager is HurdleEvent)
			HurdlesScenario.Race(2.6f);
		else if (AthleticEvent.manager is HammerThrowEvent) {
			HammerScenario.SpinAndRelease(3, 0);
			HammerScenario.FlyUntilLanding();
		} else if (AthleticEvent.manager is FootballEvent)
			FootballScenario.PlayMatch(100);
		Host.RunUntil(() => ResultScreen() != null, 3000);
	}

	public static EventResultsScreen ResultScreen() {
		return UnityEngine.Object.FindObjectOfType<EventResultsScreen>();
	}

	public static EventSessionScreen SessionScreen() {
		return UnityEngine.Object.FindObjectOfType<EventSessionScreen>();
	}

	/// <summary>Two taps on the result screen: the first skips its animation, the second closes it.</summary>
	public static void TapTwice() {
		Host.Tap(new Vector2(240, 160));
		Host.Tap(new Vector2(240, 160));
	}

	/// <summary>Closes the result screen once it has played and replays from the session screen once it has played.</summary>
	public static void Replay() {
		Host.RunFor(4);
		TapTwice();
		Host.RunFor(4);
		MenuScenario.Tap("Replay");
		WaitEventStart();
	}

	static void PrintResult(AthleticEventsSetup.Result r) {
		Console.WriteLine("  result: level " + r.level + ", performance " + r.performance + ", objective " + r.objective + ", reached " + r.success +
			", record " + r.recordBeaten + ", points " + r.objectivePts + " + first time " + r.objectiveFirstTimePts + " + record " + r.recordBeatenPts + ", medal " + r.medal);
	}

	static void PrintSession(AthleticEventsSetup.ResultSession s) {
		Console.WriteLine("  session: " + s.gameMode + ", events " + s.nEvents + ", victories " + s.nVictories + " (bronze " + s.nBronzeVictories + ", silver " +
			s.nSilverVictories + ", gold " + s.nGoldVictories + "), total points " + s.totalPoints + ", victory " + s.success + ", medal " + s.medal);
	}

	static void PrintEvent(AthleticEventsSetup.EventSetup e) {
		Console.WriteLine(e.eventName.PadRight(17) + "scene " + e.sceneName.PadRight(17) + e.screenOrientation.ToString().PadRight(19) + "record " +
			e.recordType.ToString().PadRight(9) + "countdown " + e.countdownPosition.ToString().PadRight(7) + "media " + e.mediaAssetBundleIsAvailable);
		foreach (AthleticEventsSetup.ObjectiveSetup o in e.listObjectiveSetups)
			Console.WriteLine("    objective " + o.objective + (o.limitedTime > 0 ? " in " + o.limitedTime + " s" : "") + ", points " +
				o.ptsIfObjectiveReached + " / first time " + o.ptsIfObjectiveReachedFirstTime + " / not reached " + o.ptsIfObjectiveNotReached);
	}

	[Scenario("catalogue", "the events catalogue read from AthleticEventsSetup.xml, with media availability")]
	public static void Catalogue() {
		Boot();
		Console.WriteLine("catalogue: " + AthleticEventsSetup.manager.listEventSetups.Count + " events");
		foreach (AthleticEventsSetup.EventSetup e in AthleticEventsSetup.manager.listEventSetups)
			PrintEvent(e);
		AthleticEventsSetup.manager.SetEventMediaAvailability("HammerThrow", true);
		Console.WriteLine("SetEventMediaAvailability(HammerThrow, true):");
		foreach (AthleticEventsSetup.EventSetup e in AthleticEventsSetup.manager.listEventSetups)
			Console.WriteLine("  " + e.eventName.PadRight(17) + "media " + e.mediaAssetBundleIsAvailable);
		AthleticEventsSetup.manager.SetAllEventsMediaAvailability(true);
		Console.WriteLine("SetAllEventsMediaAvailability(true): " + AthleticEventsSetup.manager.listEventSetups.TrueForAll(e => e.mediaAssetBundleIsAvailable));
		Console.WriteLine("an empty catalogue:");
		Console.WriteLine("  events loaded: " + EmptyCatalogue().listEventSetups.Count);
	}

	/// <summary>An AthleticEventsSetup whose catalogue text is empty, loaded as a scene would load it.</summary>
	public static AthleticEventsSetup EmptyCatalogue() {
		AthleticEventsSetup empty = null;
		Host.Build(() => {
			empty = new GameObject("EmptySetup").AddComponent<AthleticEventsSetup>();
			empty.listEventSetups = new List<AthleticEventsSetup.EventSetup>();
			empty.xmlAthleticEventsSetup = new TextAsset("");
		});
		return empty;
	}

	/// <summary>What the result screen shows once its animation is over: the elements grown to their size, and the medal.</summary>
	static void PrintResultScreen(EventResultsScreen screen) {
		List<string> shown = new List<string>();
		foreach (FacebookExternalIcon icon in screen.GetComponentsInChildren<FacebookExternalIcon>())
			if (icon.transform.localScale.x > 0.5f && !icon.msgName.StartsWith("result_medal"))
				shown.Add(icon.msgName + (icon.renderer.material.color.a < 0.5f ? " (faded out)" : ""));
		Console.WriteLine("  result screen shows " + string.Join(", ", shown) + "; medal " + (Array.FindIndex(screen.medalsGO, m => m.activeSelf) + 1));
	}

	[Scenario("single", "a single-event session, single [event] [level] (HammerThrow 2): event, result screen, session screen, replay")]
	public static void Single(string[] args) {
		string eventName = args.Length > 0 ? args[0] : "HammerThrow";
		Boot();
		if (Setup(eventName) == null) {
			Console.WriteLine("unknown event: " + eventName + "; the catalogue's events: " + string.Join(", ", AthleticEventsSetup.manager.listEventSetups.ConvertAll(e => e.eventName)));
			return;
		}
		StartSingleEvent(eventName, args.Length > 1 ? int.Parse(args[1]) : 2);
		for (int play = 1; play <= 2; play++) {
			Console.WriteLine("event " + AthleticEvent.manager.name + " started at level " + GameManager.manager.listChainEvents[0].level + ", chain index " + GameManager.manager.indexCurrEvent);
			PlayEvent();
			if (ResultScreen() == null) {
				Console.WriteLine(eventName + " does not end without its player's input: see its own scenario");
				return;
			}
			PrintResult(ResultScreen().result);
			Host.RunFor(4);
			PrintResultScreen(ResultScreen());
			TapTwice();
			Console.WriteLine("result screen closed: " + (ResultScreen() == null));
			PrintSession(SessionScreen().resultSession);
			Host.RunFor(4);
			if (play == 1) {
				Console.WriteLine("replay");
				MenuScenario.Tap("Replay");
				WaitEventStart();
			}
		}
	}

	[Scenario("challenge", "a challenge session: three events drawn from those with media, each played on its scene; totals and victory")]
	public static void Challenge() {
		Host.echo = false;
		Boot();
		GameManager.manager.StartChallengeSession();
		Console.WriteLine("no event has its media: the challenge draws " + GameManager.manager.listChainEvents.Count + " events, game mode " +
			GameModesManager.manager.currGameMode + ", scene " + Application.loadedLevelName);
		string[] withMedia = { "FootballJuggling", "HammerThrow", "Hurdles110m" };
		foreach (string eventName in withMedia)
			AthleticEventsSetup.manager.SetEventMediaAvailability(eventName, true);
		GameManager.manager.Level = 1;
		GameManager.manager.StartChallengeSession();
		Console.WriteLine("media downloaded for " + string.Join(", ", withMedia) + "; the challenge draws " +
			string.Join(" -> ", GameManager.manager.listChainEvents.ConvertAll(e => e.eventName)));
		for (int i = 0; i < GameManager.manager.listChainEvents.Count; i++) {
			WaitEventStart();
			AthleticEventsSetup.EventSetup e = GameManager.manager.listChainEvents[GameManager.manager.indexCurrEvent];
			Console.WriteLine("event " + (GameManager.manager.indexCurrEvent + 1) + ": " + e.eventName + " (" + e.recordType + ") in scene " + Application.loadedLevelName);
			PlayEvent();
			PrintResult(ResultScreen().result);
			Host.RunFor(3);
			TapTwice();
		}
		PrintSession(SessionScreen().resultSession);
		Host.echo = true;
		Host.RunFor(3);
	}

	[Scenario("media-registry", "the media registry and the event's start once media are ready")]
	public static void MediaRegistry() {
		Host.echo = false;
		Boot();
		GameManager.manager.StartSingleEventSession(Setup("JavelinThrow"), 1);
		Console.WriteLine("the JavelinThrow scene, before the first frame: event begun " + AthleticEvent.manager.beginEvent);
		Host.Step();
		Console.WriteLine("GetMedia(\"Prefab_Thrower\") = " + MediaManager.manager.GetMedia("Prefab_Thrower").name + ", the thrower's copy of it in the scene: " +
			(GameObject.Find("Prefab_Thrower(Clone)") != null));
		Console.WriteLine("LoadMediaManager enabled: " + UnityEngine.Object.FindObjectOfType<LoadMediaManager>().enabled);
		Console.WriteLine("event begun: " + AthleticEvent.manager.beginEvent);
		Host.Build(() => GlobalMedia(Host.Prefab("prop_sparks")));
		Console.WriteLine("GFXManager.AddPropAt(\"prop_sparks\") from GlobalMediaManager: " + GFXManager.manager.AddPropAt("prop_sparks", GFXManager.LAYER.gfx3D, Vector3.zero, Quaternion.identity).name);
		GameObject twice = Host.Prefab("prop_twice");
		Host.Build(() => Media(twice, twice));
		Host.Step();
		Console.WriteLine("a scene that lists one media twice, on its first frame: " + Host.log.FindLast(l => l.StartsWith("error: ")).Split(" at ")[0]);
	}

	[Scenario("levelup", "the level notification shown when a session starts, levelup [level] (2)")]
	public static void LevelUp(string[] args) {
		Boot();
		GameManager.manager.StartSingleEventSession(Setup("GroundGym"), args.Length > 0 ? int.Parse(args[0]) : 2);
		LevelNotification notification = UnityEngine.Object.FindObjectOfType<LevelNotification>();
		Console.WriteLine("level notification for level " + notification.level + ", kept through the load: " + (notification != null));
		for (int i = 0; i < 8 && notification != null; i++) {
			Host.RunFor(0.25f);
			if (notification == null)
				break;
			Console.WriteLine(string.Format("  t={0:F2} background scale {1:F2}, medal {2} y {3:F2}, stars {4}", Time.time, notification.background.localScale.x,
				notification.level, notification.medalsGO[notification.level - 1].transform.localPosition.y,
				notification.medalsGO[notification.level - 1].transform.Find("Sprite_Stars").particleEmitter.emit));
		}
		Host.RunFor(1);
		Console.WriteLine("notification gone: " + (notification == null));
	}

	/// <summary>The media server: a loopback HTTP server on a free port. The root answers the media request with the
	/// config ("ok", "error" with an error node, or "missing": 404); any other path is a bundle file listing its assets.</summary>
	public class MediaServer : IDisposable {
		HttpListener listener = new HttpListener();
		public string url;
		public string configMode;
		public List<string> requests = new List<string>();

		public MediaServer(string configMode) {
			this.configMode = configMode;
			System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			listener.Prefixes.Add(url);
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		static string Media(string name) {
			return "<media><name>" + name + "</name><dependancies><dependancy><value>currentMedia.assetBundle.name</value>" +
				"<type>same_name_for</type></dependancy></dependancies></media>";
		}

		void Serve() {
			try {
				while (listener.IsListening) {
					HttpListenerContext context = listener.GetContext();
					string path = context.Request.Url.AbsolutePath;
					lock (requests)
						requests.Add(context.Request.Url.PathAndQuery);
					string body = null;
					if (path == "/" && configMode != "missing")
						body = "<config>" + (configMode == "error" ? "<error><type>parameter</type><field>l</field><message>unknown level</message></error>" : "") +
							"<medias>" + Media("EventsPack") + Media("DecorPack") + "</medias></config>";
					else if (path == "/Standalone_EventsPack")
						body = "prefab_javelin.prefab\nprefab_chicken.prefab\nsound_crowd.wav\n";
					else if (path == "/Standalone_DecorPack" || path == "/Standalone_SportEventsPack")
						body = "prefab_stadium.prefab\n";
					context.Response.StatusCode = body == null ? 404 : 200;
					byte[] bytes = System.Text.Encoding.UTF8.GetBytes(body ?? "not found");
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			} catch (HttpListenerException) {
			} catch (ObjectDisposedException) {
			}
		}

		public void Dispose() {
			listener.Close();
		}
	}

	/// <summary>Fetches the media from the server (config, then bundles into MediaManager) until the fetch is over or
	/// stuck, and returns the debug texts it showed frame by frame (what a device's debug label shows).</summary>
	public static List<string> FetchMedia(MediaServer server, bool useDefault) {
		MediaAssetBundleManagement fetch = null;
		Host.Build(() => {
			MediaManager mediaManager = new GameObject("MediaManager").AddComponent<MediaManager>();
			mediaManager.listMedias = new List<MediaManager.MEDIA>();
			mediaManager.listMediasAudio = new List<MediaManager.MEDIA_AUDIO>();
			fetch = new GameObject("MediaAssetBundleManagement").AddComponent<MediaAssetBundleManagement>();
			fetch.urlMediaRequest = server.url;
			fetch.formatStringParametersMediaRequest = "?s=%StackNumber&e=%EventNumber&se=%SubEventNumber&l=%LevelIndex";
			fetch.mediaConfigBaseName = "Standalone_";
			fetch.defaultMediaConfigFile = Resources.Load<TextAsset>("MediaConfigDefault");
			fetch.useDefault = useDefault;
		});
		FieldInfo debugStr = typeof(MediaAssetBundleManagement).GetField("debugStr", BindingFlags.NonPublic | BindingFlags.Instance);
		List<string> debugTexts = new List<string>();
		Host.RunUntil(() => {
			string text = (string)debugStr.GetValue(fetch);
			if (!debugTexts.Contains(text))
				debugTexts.Add(text);
			return Host.log.Contains("log: ----- media fetch = OVER -----");
		}, 300);
		return debugTexts;
	}

	[Scenario("media", "the media download: config from the media server, bundles into MediaManager, error node, default config, unreachable server")]
	public static void MediaDownload() {
		AthleticEventsSetup.STACK_NUMBER = 1;
		AthleticEventsSetup.EVENT_NUMBER = 3;
		AthleticEventsSetup.LEVEL_INDEX = 2;
		foreach (string mode in new string[] { "ok", "error", "missing", "unreachable" }) {
			Host.Reset();
			using (MediaServer server = new MediaServer(mode)) {
				if (mode == "unreachable")
					server.Dispose();
				Console.WriteLine("media server " + server.url + " answers the config: " + mode);
				List<string> debugTexts = FetchMedia(server, true);
				lock (server.requests)
					Console.WriteLine("  requests: " + string.Join(", ", server.requests));
				foreach (string text in debugTexts)
					if (text.StartsWith("xmlNodeListConfigError") || text.StartsWith("xmlDocMediaConfig"))
						Console.WriteLine("  debug text: " + text);
				Console.WriteLine("  MediaManager: " + string.Join(", ", MediaManager.manager.listMedias.ConvertAll(m => m.name)));
			}
		}
	}

	/// <summary>An FpsCounter shown in the top right corner, loaded as a scene would load it.</summary>
	public static void BuildFpsCounter() {
		Host.Build(() => {
			FpsCounter counter = new GameObject("FpsCounter").AddComponent<FpsCounter>();
			counter.updateInterval = 0.5f;
			counter.showGUI = true;
			counter.textPattern = "{0:F1} FPS";
			counter.guiRect = new Rect(-10, 10, 100, 20);
			counter.rectAlignment = TextAnchor.UpperRight;
			counter.contentAlignment = TextAnchor.MiddleRight;
		});
	}

	[Scenario("fps", "the FPS counter, and the football event's CheckFPS invoked by name")]
	public static void Fps() {
		BuildFpsCounter();
		float frameDeltaTime = Host.frameDeltaTime;
		foreach (int rate in new int[] { 60, 20 }) {
			Host.frameDeltaTime = 1f / rate;
			Host.RunFor(1.2f);
			Console.WriteLine("at " + rate + " frames a second: FpsCounter.fps = " + FpsCounter.fps.ToString("F1"));
		}
		Host.frameDeltaTime = frameDeltaTime;
		Host.echo = false;
		StartSingleEvent("FootballJuggling");
		Console.WriteLine("the football match invokes CheckFPS by name every 5 s; it reads the fps of Boot's FpsCounter:");
		Host.RunFor(13);
		foreach (string line in Host.log.FindAll(l => l.StartsWith("log: CheckFPS")))
			Console.WriteLine(line);
	}

	[Scenario("mac", "the MAC address display")]
	public static void Mac() {
		Host.Build(() => new GameObject("MAC_Address").AddComponent<MAC_Address>().debug = true);
		Host.Step();
		Console.WriteLine("MAC_Address.manager set: " + (MAC_Address.manager != null));
	}
}
