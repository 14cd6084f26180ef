// Menus of the start: the Menu scene as its file would hold it (the main menu with its popup prefabs),
// a player's taps on its buttons, and what the screen then shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static CoreScenario;

/// <summary>
/// Builders give each popup component its prefabs and wired buttons. Scenarios load the Menu scene
/// and tap buttons by name or text, calling Shown after each tap to print the popups that are open.
/// </summary>
public static class MenuScenario {
	/// <summary>A button that calls method on target when tapped (EZ GUI invokes by name).</summary>
	public static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method) {
		// The button stores only a target and a method name, so a name that matches no method on
		// target is not caught here; the mismatch surfaces only when the button is tapped.
		GameObject go = Child(parent, name);
		UIButton button = go.AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return go;
	}

	/// <summary>Makes go a button whose ProxyButton sends message to to; the popup hands it its item.</summary>
	static GameObject Proxy(GameObject go, string message, Transform to) {
		// Every item button in a popup is built this way with the popup's own transform as the
		// receiver, so a tap on any item reaches the popup that owns it.
		ProxyButton proxy = go.AddComponent<ProxyButton>();
		proxy.messageToSend = message;
		proxy.objectToSendMessageTo = to;
		// The ProxyButton is added before the UIButton so that the UIButton can be pointed at it
		// on the next lines.
		UIButton button = go.AddComponent<UIButton>();
		button.scriptWithMethodToInvoke = proxy;
		button.methodToInvoke = "ButtonHasBeenHit";
		return go;
	}

	static GameObject GameModesPrefab() {
		GameObject popup = Host.Prefab("MenuGameModes");
		MenuGameModes modes = popup.AddComponent<MenuGameModes>();
		modes.listGameModeButtons = new List<MenuGameModes.GameModeButton>();
		// Only challenge and singleEvent get entries. Each entry pairs with a child named "Mode_"
		// plus the enum name, so StartFromMenu can tap "Mode_singleEvent" and "Mode_challenge".
		foreach (GameModesManager.GAME_MODES mode in new[] { GameModesManager.GAME_MODES.challenge, GameModesManager.GAME_MODES.singleEvent }) {
			MenuGameModes.GameModeButton b = new MenuGameModes.GameModeButton();
			b.gameMode = mode;
			modes.listGameModeButtons.Add(b);
			Proxy(Child(popup, "Mode_" + mode), "GameModeButtonHasBeenHit", popup.transform);
		}
		// The Back button is also stored on the component as well as being wired to it.
		modes.backButton = Button(popup, "ModesBack", modes, "BackButtonHasBeenHit");
		return popup;
	}

	static GameObject SingleEventPrefab() {
		GameObject popup = Host.Prefab("MenuSingleEvent");
		MenuSingleEvent single = popup.AddComponent<MenuSingleEvent>();
		// The two scroll lists are empty children here; the event items come from
		// listEventItemPrefab.
		single.scrollListEventsTop = Child(popup, "ListTop").AddComponent<UIScrollList>();
		single.scrollListEventsBottom = Child(popup, "ListBottom").AddComponent<UIScrollList>();
		// The item prefab is built with a null receiver. Shown later counts only buttons whose
		// Data is set, which separates listed events from the SingleBack button.
		single.listEventItemPrefab = Proxy(Host.Prefab("EventItem"), "EventButtonHasBeenHit", null);
		Button(popup, "SingleBack", single, "BackButtonHasBeenHit");
		return popup;
	}

	static GameObject OptionsPrefab() {
		GameObject popup = Host.Prefab("MenuOptions");
		MenuOptions options = popup.AddComponent<MenuOptions>();
		// Help opens from inside Options, so Navigation and Help both tap Options before
		// OptionsHelp.
		Button(popup, "OptionsHelp", options, "HelpButtonHasBeenHit");
		options.backButtonGO = Button(popup, "OptionsBack", options, "BackButtonHasBeenHit");
		return popup;
	}

	static GameObject HelpPrefab() {
		GameObject popup = Host.Prefab("MenuHelp");
		MenuHelp help = popup.AddComponent<MenuHelp>();
		// There are three pages. The Help scenario taps Left on the first page and Right three
		// times to reach past the last page, which checks the clamping at both ends.
		help.helpGOPrefabs = new[] { Host.Prefab("HelpPage1"), Host.Prefab("HelpPage2"), Host.Prefab("HelpPage3") };
		Button(popup, "HelpLeft", help, "LeftButtonHasBeenHit");
		Button(popup, "HelpRight", help, "RightButtonHasBeenHit");
		Button(popup, "HelpBack", help, "BackButtonHasBeenHit");
		return popup;
	}

	static GameObject MarketPrefab() {
		GameObject popup = Host.Prefab("MenuMarket");
		MenuMarket market = popup.AddComponent<MenuMarket>();
		market.listInAppItems = new List<MenuMarket.InAppItemButton>();
		// Items pair by index. For i = 2, the child "Item2", the in-app id "pack2" and the prefab
		// "DescriptionPack2" all belong to the same entry. The Market scenario taps Item3 and then
		// Item2, and Shown prints the description the market then holds.
		for (int i = 1; i <= 3; i++) {
			MenuMarket.InAppItemButton item = new MenuMarket.InAppItemButton();
			item.inApp = "pack" + i;
			item.descriptionPrefab = Host.Prefab("DescriptionPack" + i);
			market.listInAppItems.Add(item);
			Proxy(Child(popup, "Item" + i), "InAppItemButtonHasBeenHit", popup.transform);
		}
		market.itemDescriptionsEmptyGO = Child(popup, "ItemDescriptions");
		Button(popup, "MarketCredits", market, "CreditsButtonHasBeenHit");
		market.backButton = Button(popup, "MarketBack", market, "BackButtonHasBeenHit");
		return popup;
	}

	static GameObject StatsPrefab() {
		GameObject popup = Host.Prefab("MenuStatistiques");
		MenuStatistiques stats = popup.AddComponent<MenuStatistiques>();
		stats.statsGeneralPanelGOPrefab = Host.Prefab("StatsGeneralPanel");
		stats.statsEventsPanelGOPrefab = Host.Prefab("StatsEventsPanel");
		stats.statsCountriesPanelGOPrefab = Host.Prefab("StatsCountriesPanel");
		// The three tab transforms share one row at x = -3, -1 and 1. The halo position printed by
		// Shown therefore shows which tab is marked.
		stats.buttonGeneral = Button(popup, "StatsGeneral", stats, "GeneralButtonHasBeenHit").transform;
		stats.buttonEvents = Button(popup, "StatsEvents", stats, "EventsButtonHasBeenHit").transform;
		stats.buttonCountries = Button(popup, "StatsCountries", stats, "CountriesButtonHasBeenHit").transform;
		stats.buttonGeneral.localPosition = new Vector3(-3, 4, 0);
		stats.buttonEvents.localPosition = new Vector3(-1, 4, 0);
		stats.buttonCountries.localPosition = new Vector3(1, 4, 0);
		stats.halo = Child(popup, "Halo").transform;
		stats.backButton = Button(popup, "StatsBack", stats, "BackButtonHasBeenHit");
		return popup;
	}

	/// <summary>The buy-credits screen: six packs, a waiting message, Back.</summary>
	public static GameObject BuyCreditsPrefab(string name) {
		GameObject popup = Host.Prefab(name);
		MenuBuyCreditsIPHONE buy = popup.AddComponent<MenuBuyCreditsIPHONE>();
		buy.messagePrefab = Host.Prefab("PleaseWaitMessage");
		// Slot i-1 holds "credits_pack" + i, and button "Credits" + i calls "Credits" + i +
		// "HasBeenHit". For i = 3 this gives productIds[2] = "credits_pack3" and the target method
		// Credits3HasBeenHit.
		buy.productIds = new string[6];
		for (int i = 1; i <= 6; i++) {
			buy.productIds[i - 1] = "credits_pack" + i;
			Button(popup, "Credits" + i, buy, "Credits" + i + "HasBeenHit");
		}
		buy.backButton = Button(popup, "BuyBack", buy, "BackButtonHasBeenHit");
		return popup;
	}

	/// <summary>The pause menu an event would open (nothing in the scripts opens it): no Home, the store at once.</summary>
	public static GameObject PausePrefab() {
		GameObject popup = Host.Prefab("MenuPause");
		MenuPause pause = popup.AddComponent<MenuPause>();
		// Only the two iPhone variants get a full buy-credits component. The Android ones are bare
		// prefabs.
		pause.menuBuyCreditsIPHONEHORIZ_GOPrefab = BuyCreditsPrefab("BuyCreditsIPhoneHoriz");
		pause.menuBuyCreditsIPHONEVERT_GOPrefab = BuyCreditsPrefab("BuyCreditsIPhoneVert");
		pause.menuBuyCreditsANDROIDHORIZ_GOPrefab = Host.Prefab("BuyCreditsAndroidHoriz");
		pause.menuBuyCreditsANDROIDVERT_GOPrefab = Host.Prefab("BuyCreditsAndroidVert");
		// homeButtonGO is kept so that BuyCredits can print whether the Home button is shown.
		pause.homeButtonGO = Button(popup, "PauseHome", pause, "HomeButtonHasBeenHit");
		// BuyCredits checks this flag after one step by finding a MenuBuyCreditsIPHONE in the
		// scene and printing its object's name.
		pause.openInAppStoreAtStart = true;
		Button(popup, "PauseBack", pause, "BackButtonHasBeenHit");
		return popup;
	}

	/// <summary>The main menu and the prefabs of its popups.</summary>
	[SceneBuilder("Menu")]
	public static void Build() {
		// Unlike the pause menu, the main menu gets only the horizontal buy-credits prefabs.
		GameObject go = new GameObject("Menu");
		Menu menu = go.AddComponent<Menu>();
		menu.menuGameModesGOPrefab = GameModesPrefab();
		menu.menuSingleEventGOPrefab = SingleEventPrefab();
		menu.menuOptionsGOPrefab = OptionsPrefab();
		menu.menuHelpGOPrefab = HelpPrefab();
		menu.menuMarketGOPrefab = MarketPrefab();
		menu.menuStatsGOPrefab = StatsPrefab();
		menu.menuChooseCountryGOPrefab = Host.Prefab("MenuChooseCountry");
		menu.menuBuyCreditsIPHONEHORIZ_GOPrefab = BuyCreditsPrefab("BuyCreditsIPhoneHoriz");
		menu.menuBuyCreditsANDROIDHORIZ_GOPrefab = Host.Prefab("BuyCreditsAndroidHoriz");
		Button(go, "Play", menu, "PlayButtonHasBeenHit");
		Button(go, "Options", menu, "OptionsButtonHasBeenHit");
		Button(go, "Market", menu, "MarketButtonHasBeenHit");
		Button(go, "Stats", menu, "StatsButtonHasBeenHit");
	}

	/// <summary>The player taps the button of that name (or text) on screen; two frames: the tap's, and the next
	/// (where what it opened starts).</summary>
	public static void Tap(string name, int frames = 2) {
		// First throws if no UIButton matches. Popups use distinct prefixes (ModesBack, HelpBack,
		// BuyBack), so a name never matches two buttons at once. Matching on Text lets an event
		// item be tapped by its label.
		UIButton button = UnityEngine.Object.FindObjectsOfType<UIButton>().First(b => b.name == name || b.Text == name);
		Console.WriteLine("tap " + name);
		// After the click, the frames are stepped. Frames = 1 stops in the tap's own frame, before
		// anything the tap opened has started.
		button.Click();
		Host.Step(frames);
	}

	static string Name(GameObject go) {
		// A null object prints as "-", so an unset field shows up in the output instead of
		// throwing.
		return go == null ? "-" : go.name;
	}

	/// <summary>What the screen shows: the popups open and what each displays.</summary>
	public static void Shown() {
		List<string> parts = new List<string>();
		// The tests form an else-if chain, so a component that matches an earlier type gets that
		// detailed line and is not listed again by type name in the last branch.
		foreach (MonoBehaviour popup in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
			if (popup is MenuHelp help)
				parts.Add("help page " + string.Join(", ", help.GetComponentsInChildren<Transform>().Where(t => t.name.StartsWith("HelpPage")).Select(t => t.name)));
			else if (popup is MenuMarket market)
				parts.Add("market showing " + Name(market.itemDescriptionsGO));
			else if (popup is MenuStatistiques stats)
				parts.Add("stats panel " + Name(stats.statsPanelGO) + ", halo at " + stats.halo.position);
			else if (popup is MenuSingleEvent single)
				parts.Add("events " + string.Join(", ", single.GetComponentsInChildren<UIButton>().Where(b => b.Data != null).Select(b => b.Text)));
			else if (popup is MenuBuyCreditsIPHONE buy)
				parts.Add("buy credits (back " + (buy.backButton.activeSelf ? "shown" : "hidden") + ", message " + (GameObject.Find("PleaseWaitMessage(Clone)") != null ? "shown" : "none") + ")");
			else if (popup is AnimatedPopup || popup is MenuPause)
				parts.Add(popup.GetType().Name);
		}
		// The menu is always listed. With no popups open the line reads just "screen: menu".
		Console.WriteLine("  screen: menu" + (parts.Count > 0 ? " + " + string.Join(" + ", parts) : ""));
	}

	/// <summary>
	/// Each tap uses the default two frames and is followed by a print of the screen.
	/// </summary>
	static void TapAndShow(params string[] names) {
		foreach (string name in names) {
			Tap(name);
			Shown();
		}
	}

	[Scenario("menu", "main-menu navigation: each button opens its popup once, Options -> Help, each Back closes")]
	public static void Navigation() {
		Application.LoadLevel("Menu");
		Host.Step();
		Shown();
		// Play and Options are each tapped twice in a row. The second tap shows whether a second
		// copy of the popup opens.
		TapAndShow("Play", "Play", "ModesBack", "Options", "Options", "OptionsHelp", "HelpBack", "OptionsBack", "Market", "MarketBack", "Stats", "StatsBack");
	}

	[Scenario("help", "help pages: right and left, clamped at both ends, then Back")]
	public static void Help() {
		Application.LoadLevel("Menu");
		Host.Step();
		TapAndShow("Options", "OptionsHelp", "HelpLeft", "HelpRight", "HelpRight", "HelpRight", "HelpLeft", "HelpBack");
	}

	[Scenario("market", "market: the description of the item tapped, the credits button, Back")]
	public static void Market() {
		Application.LoadLevel("Menu");
		Host.Step();
		TapAndShow("Market", "Item3", "Item2", "MarketCredits", "BuyBack", "MarketBack");
	}

	[Scenario("stats", "statistics tabs: one panel at a time, the halo on its button")]
	public static void Stats() {
		Application.LoadLevel("Menu");
		Host.Step();
		TapAndShow("Stats", "StatsEvents", "StatsCountries", "StatsGeneral", "StatsBack");
	}

	[Scenario("buy-credits", "buying credits from the market and from the pause menu: billing answers unpaid, the screen comes back")]
	public static void BuyCredits() {
		// The platform and a 960x640 screen are set before LoadLevel, so the scene starts under
		// them.
		Application.platform = RuntimePlatform.IPhonePlayer;
		Host.SetScreen(960, 640);
		Application.LoadLevel("Menu");
		Host.Step();
		TapAndShow("Market", "MarketCredits");
		// The first Shown runs in the tap's frame, while the purchase is pending. The Step after
		// it lets the billing answer arrive, and the second Shown prints the screen after that.
		Tap("Credits3", 1);
		Shown();
		Host.Step();
		Shown();
		TapAndShow("BuyBack", "MarketBack");
		Console.WriteLine("an event opens its pause menu:");
		// The pause menu is built and instantiated here directly, since nothing in the menus opens
		// it.
		UnityEngine.Object.Instantiate(PausePrefab());
		Host.Step();
		Console.WriteLine("  home button " + (UnityEngine.Object.FindObjectOfType<MenuPause>().homeButtonGO.activeSelf ? "shown" : "hidden") + ", store opened: " +
			Name(UnityEngine.Object.FindObjectOfType<MenuBuyCreditsIPHONE>().gameObject));
		Tap("Credits6", 1);
		Shown();
		Host.Step();
		Shown();
		TapAndShow("BuyBack", "PauseBack");
	}

	[Scenario("menu-start", "starting sessions from the menus: single event from the list, then a challenge")]
	public static void StartFromMenu() {
		// Boot runs once before the Menu scene loads; the later reload of Menu does not repeat it.
		CoreScenario.Boot();
		Application.LoadLevel("Menu");
		Host.Step();
		TapAndShow("Play", "Mode_singleEvent", "SingleBack", "Mode_singleEvent");
		// "Hurdles110m" is matched by the item button's Text.
		Tap("Hurdles110m");
		CoreScenario.WaitEventStart();
		Console.WriteLine("  mode " + GameModesManager.manager.currGameMode + ", event " + AthleticEvent.manager.GetType().Name + " in scene " +
			GameManager.manager.listChainEvents[0].sceneName + " at level " + GameManager.manager.listChainEvents[0].level);
		Console.WriteLine("the media of every event are downloaded; back to the menu for a challenge");
		// All event media are marked available before the challenge starts.
		AthleticEventsSetup.manager.SetAllEventsMediaAvailability(true);
		Application.LoadLevel("Menu");
		Host.Step();
		Tap("Play");
		Tap("Mode_challenge");
		CoreScenario.WaitEventStart();
		Console.WriteLine("  mode " + GameModesManager.manager.currGameMode + ", events " +
			string.Join(" -> ", GameManager.manager.listChainEvents.Select(e => e.eventName)) + ", first started: " + AthleticEvent.manager.GetType().Name);
	}
}
