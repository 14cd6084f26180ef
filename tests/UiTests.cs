/*
 * Drives the menu scene and the small effect scenes: popups opened and closed by taps, help pages,
 * the market, statistics, a refused credit purchase, sessions started from the menus, and the
 * flash, finger trail, tip, GUI anchor, decor, fade and carousel effects. All, Named and Menu are
 * the shared helpers. Named counts instantiated clones by name prefix. Menu reloads the menu scene
 * and steps one frame before tapping, so its buttons exist when tapped.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class UiTests {
	public UiTests() {
		Host.Reset();
		Scenes.RegisterAll();
	}

	/// <summary>
	/// No System namespace is imported, so Object here is UnityEngine.Object.
	/// </summary>
	static T[] All<T>() where T : Object {
		return Object.FindObjectsOfType<T>();
	}

	static string[] Named(string prefix) {
		return All<Transform>().Where(t => t.name.StartsWith(prefix)).Select(t => t.name).ToArray();
	}

	static void Menu(params string[] taps) {
		Application.LoadLevel("Menu");
		Host.Step();
		foreach (string tap in taps)
			MenuScenario.Tap(tap);
	}

	[Fact]
	public void EachButtonOpensItsPopupOnceAndBackClosesIt() {
		// Play tapped twice still opens only one game-modes popup.
		Menu("Play", "Play");
		Assert.Single(All<MenuGameModes>());
		MenuScenario.Tap("ModesBack");
		Assert.Empty(All<AnimatedPopup>());
		MenuScenario.Tap("Options");
		MenuScenario.Tap("OptionsHelp");
		Assert.Single(All<MenuHelp>());
		MenuScenario.Tap("HelpBack");
		MenuScenario.Tap("OptionsBack");
		Assert.Empty(All<AnimatedPopup>());
		MenuScenario.Tap("Market");
		MenuScenario.Tap("Stats");
		// Market and Stats opened one after the other stay open together as two popups.
		Assert.Equal(2, All<AnimatedPopup>().Length);
	}

	[Fact]
	public void HelpPagesTurnAndStopAtBothEnds() {
		// Left on the first page stays on page 1, and only one page clone exists at a time.
		Menu("Options", "OptionsHelp", "HelpLeft");
		Assert.Equal(new[] { "HelpPage1(Clone)" }, Named("HelpPage"));
		MenuScenario.Tap("HelpRight");
		MenuScenario.Tap("HelpRight");
		MenuScenario.Tap("HelpRight");
		// Three rights from page 1 stop at the last page, 3.
		Assert.Equal(new[] { "HelpPage3(Clone)" }, Named("HelpPage"));
		MenuScenario.Tap("HelpLeft");
		Assert.Equal(new[] { "HelpPage2(Clone)" }, Named("HelpPage"));
	}

	[Fact]
	public void MarketShowsTheDescriptionOfTheItemTapped() {
		Menu("Market");
		// One proxy button per in-app item, whose parameter is that item. The first pack's
		// description shows by default.
		Assert.Equal(MenuMarket.manager.listInAppItems, All<ProxyButton>().Select(p => p.parameter));
		Assert.Equal("DescriptionPack1(Clone)", MenuMarket.manager.itemDescriptionsGO.name);
		MenuScenario.Tap("Item3");
		Assert.Equal(new[] { "DescriptionPack3(Clone)" }, Named("DescriptionPack"));
		Assert.Equal("ItemDescriptions", MenuMarket.manager.itemDescriptionsGO.transform.parent.name);
		MenuScenario.Tap("MarketCredits");
		Assert.Single(All<MenuBuyCreditsIPHONE>());
	}

	[Fact]
	public void StatisticsShowOnePanelWithTheHaloOnItsButton() {
		Menu("Stats", "StatsEvents");
		MenuStatistiques stats = All<MenuStatistiques>()[0];
		Assert.Equal(new[] { "StatsEventsPanel(Clone)" }, Named("Stats").Where(n => n.EndsWith("Panel(Clone)")).ToArray());
		// The halo sits on the button of the panel being shown and moves with the choice.
		Assert.Equal(stats.buttonEvents.position, stats.halo.position);
		MenuScenario.Tap("StatsCountries");
		Assert.Equal("StatsCountriesPanel(Clone)", stats.statsPanelGO.name);
		Assert.Equal(stats.buttonCountries.position, stats.halo.position);
	}

	[Fact]
	public void BuyingCreditsIsRefusedAndTheScreenComesBack() {
		Menu("Market", "MarketCredits");
		// Only the first purchase reaches the store. The second tap comes while the wait message
		// is up and is logged nowhere.
		MenuScenario.Tap("Credits3", 1);
		MenuScenario.Tap("Credits1", 0);
		MenuBuyCreditsIPHONE buy = MenuBuyCreditsIPHONE.manager;
		Assert.Equal(new[] { "store: purchase credits_pack3 x1" }, Host.log.Where(l => l.StartsWith("store:")).ToArray());
		Assert.False(buy.backButton.activeSelf);
		Assert.Single(Named("PleaseWaitMessage"));
		Host.Step();
		// The refusal arrives on the next frame: the back button returns and the wait message
		// goes.
		Assert.True(buy.backButton.activeSelf);
		Assert.Empty(Named("PleaseWaitMessage"));
		MenuScenario.Tap("BuyBack");
		Assert.Empty(All<MenuBuyCreditsIPHONE>());
		// an event's pause menu on a portrait screen: no Home, the vertical store at once
		Host.SetScreen(640, 960);
		Object.Instantiate(MenuScenario.PausePrefab());
		Host.Step();
		Assert.False(All<MenuPause>()[0].homeButtonGO.activeSelf);
		Assert.Equal("BuyCreditsIPhoneVert(Clone)", All<MenuBuyCreditsIPHONE>().Single().name);
	}

	[Fact]
	public void SessionsStartFromTheMenus() {
		CoreScenario.Boot();
		Menu("Play", "Mode_singleEvent");
		// The nine catalogue events are split 5 and 4 over the two lists, and each has a button
		// carrying its data.
		Assert.Equal(new[] { 5, 4 }, new[] { "ListTop", "ListBottom" }.Select(n => GameObject.Find(n).transform.childCount));
		Assert.Equal(9, All<UIButton>().Count(b => b.Data != null));
		MenuScenario.Tap("Hurdles110m");
		CoreScenario.WaitEventStart();
		Assert.Equal(GameModesManager.GAME_MODES.singleEvent, GameModesManager.manager.currGameMode);
		Assert.Equal("Hurdles110m", Application.loadedLevelName);
		// An event started from the menu runs as a one-event chain at level 1.
		Assert.Equal(1, GameManager.manager.listChainEvents.Single().level);
		// The challenge needs events with media, so all of them are made available first.
		AthleticEventsSetup.manager.SetAllEventsMediaAvailability(true);
		Menu("Play", "Mode_challenge");
		Assert.Equal(GameModesManager.GAME_MODES.challenge, GameModesManager.manager.currGameMode);
		Assert.Equal(3, GameManager.manager.listChainEvents.Count);
		Assert.Equal(GameManager.manager.listChainEvents[0].sceneName, Application.loadedLevelName);
	}

	[Fact]
	public void FlashesAtStartThenNearThePlayerWithOneCooldown() {
		Application.LoadLevel("FxFlash");
		Host.Step();
		// Two flashes appear at start and are hidden by 0.6 s.
		Assert.Equal(2, All<Flash>().Length);
		Host.RunFor(0.6f);
		Assert.All(All<Flash>(), f => Assert.True(f.sprFlash.IsHidden()));
		// Moving the player near a flash point, at x = 0.5, spawns a third flash.
		GameObject.Find("Player").transform.position = new Vector3(0.5f, 0, 0);
		Host.Step();
		Assert.Equal(3, All<Flash>().Length);
		GameObject.Find("Player").transform.position = new Vector3(9.5f, 0, 0);
		// At x = 9.5 nothing spawns within 0.5 s, because the cooldown is still running. After a
		// further 0.6 s a flash appears at x = 10.
		Host.RunFor(0.5f);
		Assert.Equal(3, All<Flash>().Length);
		Host.RunFor(0.6f);
		Assert.Equal(new Vector3(10, 0, 0), All<Flash>().Last().transform.position);
	}

	[Fact]
	public void FingerTrailDotsHideAndTheStripFollowsTheFinger() {
		Application.LoadLevel("FxFingerDots");
		Host.Step();
		for (int i = 0; i < 5; i++)
			FingerTrail.manager.AddPoint(EffectsScenario.SwipePoint(i), Vector3.back);
		Host.Step();
		// Five points give five dots, all hidden after 0.3 s.
		Assert.Equal(5, All<FingerTrailDot>().Length);
		Host.RunFor(0.3f);
		Assert.All(All<FingerTrailDot>(), d => Assert.True(d.sprFlash.IsHidden()));
		Application.LoadLevel("FxFingerTrail");
		for (int i = 0; i < 12; i++)
			FingerTrail.manager.AddPoint(EffectsScenario.SwipePoint(i), Vector3.back);
		Host.Step();
		Mesh mesh = FingerTrail.manager.filter.mesh;
		// Twelve points, of which only the ten newest are used: two vertices per point make 20
		// vertices, and 9 segments of two triangles make 54 indices.
		Assert.Equal(20, mesh.vertices.Length);
		Assert.Equal(54, mesh.triangles.Length);
		Vector3[] v = mesh.vertices;
		// The strip is 0.2 wide. Its first pair is centred on the newest point, 11, and its last
		// pair on point 2.
		Assert.Equal(0.2f, Vector3.Distance(v[0], v[1]), 3);
		Assert.True(Vector3.Distance(EffectsScenario.SwipePoint(11), (v[0] + v[1]) / 2) < 1e-4f);
		Assert.True(Vector3.Distance(EffectsScenario.SwipePoint(2), (v[18] + v[19]) / 2) < 1e-4f);
	}

	[Fact]
	public void FingerTipsMoveAndTheSlideStops() {
		Application.LoadLevel("FxTips");
		Host.RunFor(1.1f);
		// the circling finger has turned speed * time = 1.1 pi on its radius
		Vector3 circling = new Vector3(Mathf.Cos(1.1f * Mathf.PI), Mathf.Sin(1.1f * Mathf.PI), 0);
		Assert.True(Vector3.Distance(circling, GameObject.Find("RotatingTip/Finger").transform.localPosition) < 1e-3f);
		// The sliding tip has stopped and disabled itself by 1.1 s.
		Assert.False(SlidingForthFingerTip.manager.enabled);
		// the device rocks 20 * Sin01(3 t) degrees about its up axis, on a pivot jittered off centre by at most 0.005 an axis
		Assert.Equal(10f + 10f * Mathf.Sin(3f * Time.time), ShakeDeviceTip.manager.toBeShaken.localEulerAngles.y, 1);
		Assert.InRange(ShakeDeviceTip.manager.rotatingPoint.localPosition.magnitude, 0.001f, 0.0071f);
	}

	[Fact]
	public void GuiIsAnchoredAndTheBackgroundFitsTheTurnedScreen() {
		Host.SetScreen(960, 640);
		Application.LoadLevel("FxGuiAnchor");
		// The screen is landscape, 960 by 640, while the background is told the orientation is
		// portrait.
		GameObject.Find("Background").GetComponent<RescaleQuadToFitScreenSize>().SetScreenOrientation(ScreenOrientation.Portrait);
		Host.Step();
		Assert.True(Vector3.Distance(new Vector3(7.5f, 5, 0), GameObject.Find("Gui_topRight").transform.position) < 1e-4f);
		// The background keeps height 10 and gets width 10 * 640 / 960, about 6.67.
		Assert.True(Vector3.Distance(new Vector3(10f * 640 / 960, 10, 1), GameObject.Find("Background").transform.localScale) < 1e-4f);
		Assert.Equal("CameraGUI", GameObject.Find("Hud").transform.parent.name);
	}

	[Fact]
	public void DecorSpinsTheArrowAppearsAndFollows() {
		Application.LoadLevel("FxDecor");
		Transform ball = GameObject.Find("Ball").transform;
		Host.RunFor(0.9f);
		// At 0.9 s the arrow is still hidden.
		Assert.False(GameObject.Find("Arrow").GetComponent<MeshRenderer>().enabled);
		ball.position = new Vector3(3, 0, 1);
		Host.RunFor(0.2f);
		// Once the ball is moved to (3, 0, 1), the arrow follows it 2 units above and the marker 3
		// units above.
		Assert.Equal(new Vector3(3, 2, 1), GameObject.Find("Arrow").transform.position);
		Assert.Equal(new Vector3(3, 3, 1), GameObject.Find("Marker").transform.position);
		Assert.Equal(99f, GameObject.Find("Spinner").transform.eulerAngles.y, 0);
	}

	[Fact]
	public void FadeGrowLabelAndCarousel() {
		Application.LoadLevel("FxFade");
		Host.RunFor(1.1f);
		// After 1.1 s the highlight has faded to an alpha of 0.3, and both icons to 0.
		Assert.Equal(new[] { 0.3f, 0f, 0f }, new[] { "Highlight", "Icon1", "Icon2" }.Select(n => GameObject.Find(n).GetComponent<PackedSprite>().color.a));
		Assert.Contains("label: PlayLabel: MENU_PLAY", Host.log);
		Object.FindObjectOfType<ScaleAndFadeOut>().Animate(Vector3.one);
		Host.RunFor(0.5f);
		// Half a second into the scale-and-fade, the highlight has grown to about 1.5. By 1.1 s it
		// has been destroyed.
		Assert.InRange(GameObject.Find("Highlight").transform.localScale.x, 1.4f, 1.6f);
		Host.RunFor(0.6f);
		Assert.Null(GameObject.Find("Highlight"));
		GameObject[] buttons = GO.Children(GameObject.Find("Carousel")).ToArray();
		// The carousel lays its buttons out 120 apart.
		Assert.Equal(new[] { 0f, 120f, 240f, 360f }, buttons.Select(b => b.transform.Find("Sprite").localPosition.x));
		GameObject sprite = buttons[2].transform.Find("Sprite").gameObject;
		// The click handler reads UICamera.lastHit to learn which sprite was pressed, so it is set
		// by hand before calling OnClick.
		UICamera.lastHit = new RaycastHit { collider = sprite.GetComponent<Collider>() };
		sprite.GetComponent<UIButtonMessage>().OnClick();
		Assert.Contains("warning: pressedButton: Sprite", Host.log);
		// the tap sets the target two whole buttons on, where the carousel settles at once: every button stays at minScale
		for (int n = 0; n < 3; n++) {
			Host.Step();
			Assert.All(buttons, b => Assert.Equal(0.5f, b.transform.Find("Sprite").localScale.x));
		}
	}
}
