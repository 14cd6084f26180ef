// Effects of the start: small scenes holding what an event or menu scene file would for each effect
// (flash spots, finger trail, tutorial tips, screen-anchored GUI, decor motion, fade, label and carousel), and what
// the player sees of them over time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static CoreScenario;

/// <summary>
/// Builds one small scene per effect and runs a matching scenario on it. Each [SceneBuilder] method
/// fills a named scene, and the [Scenario] loads it with Application.LoadLevel, advances frames
/// through Host and prints what it observes.
/// </summary>
public static class EffectsScenario {
	/// <summary>
	/// Creates a bare, named GameObject at a world position. The builders use it for spots, the
	/// player and decor objects that need nothing but a transform.
	/// </summary>
	static GameObject At(string name, float x, float y, float z) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// An orthographic camera 10 units behind the origin, tagged MainCamera, with orthographicSize
	/// 5, so the view is 10 world units tall. The tips and GUI-anchor scenes hand it to their
	/// components as cameraGUI.
	/// </summary>
	static Camera GuiCamera() {
		GameObject go = At("CameraGUI", 0, 0, -10);
		go.tag = "MainCamera";
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = true;
		cam.orthographicSize = 5;
		return cam;
	}

	/// <summary>
	/// Two decimals per axis keep printed positions comparable, e.g. (1.234, 0, -10) prints as
	/// "(1.23, 0.00, -10.00)".
	/// </summary>
	static string V(Vector3 v) {
		return "(" + v.x.ToString("0.00") + ", " + v.y.ToString("0.00") + ", " + v.z.ToString("0.00") + ")";
	}

	/// <summary>
	/// Prefix for printed lines: the current Time.time with two decimals, then two spaces.
	/// </summary>
	static string T() {
		return "t=" + Time.time.ToString("0.00") + "  ";
	}

	/// <summary>
	/// The spots sit at x 0 and x 10 and the Player at x 5. The player therefore starts 5 units
	/// from each spot, beyond the manager's distancePlayFlash of 2.
	/// </summary>
	[SceneBuilder("FxFlash")]
	public static void BuildFlash() {
		GameObject flash = Host.Prefab("Flash");
		Flash f = flash.AddComponent<Flash>();
		f.duration = 0.5f;
		f.sprFlash = flash.AddComponent<PackedSprite>();
		GlobalMedia(flash);
		FlashManager manager = new GameObject("FlashManager").AddComponent<FlashManager>();
		manager.flashSpots = new[] { At("SpotA", 0, 0, 0).transform, At("SpotB", 10, 0, 0).transform };
		manager.targetName = "Player";
		manager.distancePlayFlash = 2;
		manager.durationBetweenFlashes = 1;
		At("Player", 5, 0, 0);
	}

	/// <summary>Steps until time t, printing each flash as it shows and as it hides.</summary>
	public static void WatchFlashes(float t, Dictionary<Flash, bool> seen) {
		// Each frame, every Flash present is checked against the state recorded for it. A Flash
		// not yet in seen is printed as it first appears. One that turns hidden after being
		// recorded as shown is printed once.
		while (Time.time < t) {
			Host.Step();
			foreach (Flash f in UnityEngine.Object.FindObjectsOfType<Flash>()) {
				bool hidden = f.sprFlash.IsHidden();
				if (!seen.ContainsKey(f))
					Console.WriteLine(T() + "flash at " + V(f.transform.position));
				else if (hidden && !seen[f])
					Console.WriteLine(T() + "flash at " + V(f.transform.position) + " hidden");
				// Recording the state after the check is what makes the hidden message fire only
				// on the change from shown to hidden.
				seen[f] = hidden;
			}
		}
	}

	[Scenario("flash", "flash spots: one flash per spot at start, then near the player, with one shared cooldown")]
	public static void FlashSpots() {
		// Timeline: until t=1 the player is out of range of both spots. From t=1 to t=3.5 it
		// stands at x 0.5, 0.5 from spot A and within distance 2, so the 1 s
		// durationBetweenFlashes can be watched. Until t=4.5 it is at x 9.5, near spot B, and then
		// it returns to x 5, out of range.
		Application.LoadLevel("FxFlash");
		// One dictionary is shared by all WatchFlashes calls, so a flash already announced in an
		// earlier window is not announced again.
		Dictionary<Flash, bool> seen = new Dictionary<Flash, bool>();
		Transform player = GameObject.Find("Player").transform;
		WatchFlashes(1, seen);
		Console.WriteLine(T() + "the player walks onto spot A and stays");
		player.position = new Vector3(0.5f, 0, 0);
		WatchFlashes(3.5f, seen);
		Console.WriteLine(T() + "the player runs to spot B");
		player.position = new Vector3(9.5f, 0, 0);
		WatchFlashes(4.5f, seen);
		player.position = new Vector3(5, 0, 0);
		WatchFlashes(5, seen);
	}

	[SceneBuilder("FxFingerDots")]
	public static void BuildFingerDots() {
		// The prefab is named "Dot", the same name the trail is given as dotsPrefabName below.
		GameObject dot = Host.Prefab("Dot");
		FingerTrailDot d = dot.AddComponent<FingerTrailDot>();
		d.duration = 0.3f;
		d.sprFlash = dot.AddComponent<PackedSprite>();
		GlobalMedia(dot);
		FingerTrail trail = new GameObject("FingerTrail").AddComponent<FingerTrail>();
		trail.type = FingerTrail.TYPE.dots;
		trail.dotsPrefabName = "Dot";
		trail.nSegments = 10;
	}

	[SceneBuilder("FxFingerTrail")]
	public static void BuildFingerTrail() {
		// The continuous trail gets its MeshFilter and MeshRenderer on its own object. With
		// shortenTrailEveryN 3 it matches the scenario's "every 3rd frame the oldest point goes".
		GameObject go = new GameObject("FingerTrail");
		FingerTrail trail = go.AddComponent<FingerTrail>();
		trail.type = FingerTrail.TYPE.continuous;
		trail.nSegments = 10;
		trail.startWidth = 0.2f;
		trail.shortenTrailEveryN = 3;
		trail.filter = go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
	}

	/// <summary>The finger's point on frame i of a swipe to the right with a wave.</summary>
	public static Vector3 SwipePoint(int i) {
		// x grows 0.5 per frame while y follows a sine wave. For example, i = 2 gives (1, sin 1 ≈
		// 0.84, 0).
		return new Vector3(0.5f * i, Mathf.Sin(0.5f * i), 0);
	}

	public static void PrintTrail(Mesh mesh) {
		// Vertices are read two at a time: 2k and 2k+1 are the two edges of one cross-section, and
		// their distance is printed as the strip's width there.
		Vector3[] v = mesh.vertices;
		Console.WriteLine(T() + "trail mesh: " + v.Length + " vertices, " + mesh.triangles.Length + " indices");
		for (int k = 0; k < v.Length; k += 2)
			Console.WriteLine("    pair " + k / 2 + ": " + V(v[k]) + " " + V(v[k + 1]) + "  width " + Vector3.Distance(v[k], v[k + 1]).ToString("0.000"));
	}

	[Scenario("finger-trail", "finger trail: dots that hide after their duration, then the continuous strip and its shortening")]
	public static void FingerTrailScenario() {
		Application.LoadLevel("FxFingerDots");
		// One frame runs in the freshly loaded scene before the first AddPoint through
		// FingerTrail.manager.
		Host.Step();
		Console.WriteLine("dots: the finger swipes over 5 frames");
		for (int i = 0; i < 5; i++) {
			// Each AddPoint is followed by a Step, so every point belongs to its own frame.
			FingerTrail.manager.AddPoint(SwipePoint(i), Vector3.back);
			Host.Step();
		}
		// Three samples 0.15 s apart span the dots' 0.3 s duration, so they show dots going from
		// shown to hidden.
		for (int n = 0; n < 3; n++) {
			Console.WriteLine(T() + "dots: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<FingerTrailDot>().Select(d =>
				V(d.transform.position) + (d.sprFlash.IsHidden() ? " hidden" : " shown"))));
			Host.RunFor(0.15f);
		}
		Application.LoadLevel("FxFingerTrail");
		Host.Step();
		Console.WriteLine("continuous: the finger swipes over 12 frames");
		Mesh mesh = null;
		for (int i = 0; i < 12; i++) {
			FingerTrail.manager.AddPoint(SwipePoint(i), Vector3.back);
			Host.Step();
			// The mesh is read after each step and the last one is kept. The same Mesh object is
			// printed after the swipe and again after 30 frames with no new points.
			mesh = FingerTrail.manager.filter.mesh;
		}
		PrintTrail(mesh);
		Console.WriteLine("the finger lifts; every 3rd frame the oldest point goes");
		// 30 frames at one removal every third frame allow up to ten of the twelve points to go.
		Host.Step(30);
		PrintTrail(mesh);
	}

	[SceneBuilder("FxTips")]
	public static void BuildTips() {
		// All five tips share one GUI camera. Each animated finger or device is a child transform
		// created by Child, and the scenario reads it through its local position or angles.
		Camera cam = GuiCamera();
		RotatingFingerTip rotating = new GameObject("RotatingTip").AddComponent<RotatingFingerTip>();
		rotating.cameraGUI = cam;
		rotating.finger = Child(rotating.gameObject, "Finger").transform;
		rotating.radius = 1;
		rotating.speed = Mathf.PI;
		SlidingBackForthFingerTip backForth = new GameObject("BackForthTip").AddComponent<SlidingBackForthFingerTip>();
		backForth.cameraGUI = cam;
		backForth.finger = Child(backForth.gameObject, "Finger").transform;
		backForth.radius = 1;
		backForth.speed = Mathf.PI;
		SlidingLateralContinuousFingerTip lateral = new GameObject("LateralTip").AddComponent<SlidingLateralContinuousFingerTip>();
		lateral.cameraGUI = cam;
		lateral.finger = Child(lateral.gameObject, "Finger").transform;
		lateral.radius = 1;
		lateral.speed = Mathf.PI;
		SlidingForthFingerTip forth = new GameObject("ForthTip").AddComponent<SlidingForthFingerTip>();
		forth.cameraGUI = cam;
		forth.finger = Child(forth.gameObject, "Finger").transform;
		forth.speed = 1;
		forth.duration = 2;
		ShakeDeviceTip shake = new GameObject("ShakeTip").AddComponent<ShakeDeviceTip>();
		shake.cameraGUI = cam;
		// Device is a child of Pivot, so whatever moves the pivot carries the device with it. The
		// scenario prints both the pivot's position and the device's y angle.
		shake.rotatingPoint = Child(shake.gameObject, "Pivot").transform;
		shake.toBeShaken = Child(shake.rotatingPoint.gameObject, "Device").transform;
		shake.speed = 1;
		shake.ampRotShake = 20;
		shake.speedRotShake = 3;
	}

	[Scenario("finger-tips", "tutorial finger tips: circle, back and forth, lateral, slide that stops, shaken device")]
	public static void FingerTips() {
		// The screen size is set before loading, so the tips see 960x640 from their first frame.
		Host.SetScreen(960, 640);
		Application.LoadLevel("FxTips");
		Host.Step();
		foreach (string name in new[] { "RotatingTip", "BackForthTip", "LateralTip", "ForthTip", "ShakeTip" })
			Console.WriteLine("tip " + name + " placed at " + V(GameObject.Find(name).transform.localPosition));
		// Five samples 0.3 s apart. The pivot position is multiplied by 1000 so small offsets
		// survive the two-decimal format; for example, 0.0042 prints as 4.20 instead of 0.00.
		for (int n = 0; n < 5; n++) {
			Console.WriteLine(T() + "fingers: circle " + V(GameObject.Find("RotatingTip/Finger").transform.localPosition) +
				" back-forth " + V(GameObject.Find("BackForthTip/Finger").transform.localPosition) +
				" lateral " + V(GameObject.Find("LateralTip/Finger").transform.localPosition));
			Console.WriteLine("          slide tip x " + GameObject.Find("ForthTip").transform.localPosition.x.ToString("0.000") +
				(SlidingForthFingerTip.manager.enabled ? " (moving)" : " (stopped)") + "; device turned " +
				ShakeDeviceTip.manager.toBeShaken.localEulerAngles.y.ToString("0.0") + " deg, pivot " + V(ShakeDeviceTip.manager.rotatingPoint.localPosition * 1000) + " /1000");
			Host.RunFor(0.3f);
		}
	}

	[SceneBuilder("FxGuiAnchor")]
	public static void BuildGuiAnchor() {
		Camera cam = GuiCamera();
		// Each tuple holds the anchor (Item1) and the x and y screen offsets (Item2, Item3).
		// Bottom-left is the only anchor with an offset, of 20 and 10; all three get offsetZ 10.
		foreach (var a in new[] { (PositionGUI.SCREEN_REL_POS.topRight, 0f, 0f), (PositionGUI.SCREEN_REL_POS.bottomLeft, 20f, 10f),
				(PositionGUI.SCREEN_REL_POS.middleCenter, 0f, 0f) }) {
			PositionGUI gui = new GameObject("Gui_" + a.Item1).AddComponent<PositionGUI>();
			gui.cameraGUI = cam;
			gui.screenRelPos = a.Item1;
			gui.offsetScreenX = a.Item2;
			gui.offsetScreenY = a.Item3;
			gui.offsetZ = 10;
		}
		// The Hud is given the GUI camera through SetCameraAsChild, and the scenario prints the
		// Hud's parent name after the first frame.
		new GameObject("Background").AddComponent<RescaleQuadToFitScreenSize>();
		new GameObject("Hud").AddComponent<SetCameraAsChild>().camera = cam;
	}

	[Scenario("gui-anchor", "screen-anchored GUI: anchors with offsets, the background quad fitted to the view, the HUD under the camera")]
	public static void GuiAnchor() {
		Host.SetScreen(960, 640);
		// The scene is reloaded for each orientation, so the portrait pass starts from fresh
		// objects. The orientation is set on the background before the Step that lets the
		// components run.
		foreach (ScreenOrientation orientation in new[] { ScreenOrientation.LandscapeLeft, ScreenOrientation.Portrait }) {
			Application.LoadLevel("FxGuiAnchor");
			GameObject.Find("Background").GetComponent<RescaleQuadToFitScreenSize>().SetScreenOrientation(orientation);
			Host.Step();
			foreach (PositionGUI gui in UnityEngine.Object.FindObjectsOfType<PositionGUI>())
				Console.WriteLine(gui.name + " at " + V(gui.transform.position));
			Console.WriteLine("background for " + orientation + " scaled " + V(GameObject.Find("Background").transform.localScale));
			Console.WriteLine("Hud parent: " + GameObject.Find("Hud").transform.parent.name);
		}
	}

	[SceneBuilder("FxDecor")]
	public static void BuildDecor() {
		// The spinner turns at rotSpeed 90. The arrow starts 2 units above the ball, and its
		// MeshRenderer's enabled flag is what the scenario reports as shown or hidden.
		At("Spinner", 0, 0, 0).AddComponent<RotateAroundAxis>().rotSpeed = 90;
		GameObject ball = At("Ball", 0, 0, 0);
		GameObject arrow = At("Arrow", 0, 2, 0);
		arrow.AddComponent<MeshRenderer>();
		ArrowFollowsObject follow = arrow.AddComponent<ArrowFollowsObject>();
		follow.type = ArrowFollowsObject.TYPE.top;
		follow.appearAfterDuration = 1;
		follow.target = ball.transform;
		At("Marker", 0, 3, 0).AddComponent<KeepAboveObject>().target = ball.transform;
	}

	[Scenario("decor", "decor motion: a spinning object, an arrow that appears over the moving ball, a marker kept above it")]
	public static void Decor() {
		Application.LoadLevel("FxDecor");
		Transform ball = GameObject.Find("Ball").transform;
		Transform arrow = GameObject.Find("Arrow").transform;
		// The state is printed every 0.4 s, then the ball moves by (1, 0, 0.5), so the next print
		// shows how the arrow and marker followed. The samples at 0.4 and 0.8 s come before the
		// arrow's appearAfterDuration of 1.
		for (int n = 0; n < 5; n++) {
			Host.RunFor(0.4f);
			Console.WriteLine(T() + "spinner at " + GameObject.Find("Spinner").transform.eulerAngles.y.ToString("0") + " deg; ball " + V(ball.position) +
				"; arrow " + (arrow.GetComponent<MeshRenderer>().enabled ? "shown at " + V(arrow.position) : "hidden") +
				"; marker " + V(GameObject.Find("Marker").transform.position));
			ball.position += new Vector3(1, 0, 0.5f);
		}
	}

	[SceneBuilder("FxFade")]
	public static void BuildFade() {
		GameObject highlight = new GameObject("Highlight");
		// Highlight fades over 1 s down to alpha 0.3, grows toward twice its scale and is
		// destroyed at the end. Icon1 and Icon2 are plain sprites whose alpha PrintFade prints
		// alongside it.
		ScaleAndFadeOut fade = highlight.AddComponent<ScaleAndFadeOut>();
		fade.sprite = highlight.AddComponent<PackedSprite>();
		fade.duration = 1;
		fade.remainingAlpha = 0.3f;
		fade.targetScaleCoef = 2;
		fade.destroyOnEnd = true;
		new GameObject("Icon1").AddComponent<PackedSprite>();
		new GameObject("Icon2").AddComponent<PackedSprite>();
		GameObject label = new GameObject("PlayLabel");
		label.AddComponent<UILabel>();
		label.AddComponent<SetLabelText>().textID = "MENU_PLAY";
		// Carousel button prefab: a Sprite child 100 wide, with a BoxCollider and a
		// UIButtonMessage that calls ButtonHasBeenClicked. ScrollingMenu builds 4 of them, scaled
		// down to at least 0.5.
		GameObject button = Host.Prefab("CarouselButton");
		GameObject sprite = Child(button, "Sprite");
		sprite.AddComponent<PackedSprite>().width = 100;
		sprite.AddComponent<BoxCollider>();
		sprite.AddComponent<UIButtonMessage>().functionName = "ButtonHasBeenClicked";
		ScrollingMenu carousel = new GameObject("Carousel").AddComponent<ScrollingMenu>();
		carousel.buttonPrefab = button;
		carousel.nButtons = 4;
		carousel.minScale = 0.5f;
	}

	static void PrintFade() {
		Console.WriteLine(T() + "alphas: " + string.Join(", ", new[] { "Highlight", "Icon1", "Icon2" }.Select(n => n + " " +
			GameObject.Find(n).GetComponent<PackedSprite>().color.a.ToString("0.00"))));
	}

	public static void PrintCarousel() {
		// For each child of Carousel, prints its Sprite's local x unformatted and its x scale with
		// three decimals.
		Console.WriteLine(T() + "carousel: " + string.Join(", ", GO.Children(GameObject.Find("Carousel")).Select(b => "x " +
			b.transform.Find("Sprite").localPosition.x + " scale " + b.transform.Find("Sprite").localScale.x.ToString("0.000"))));
	}

	[Scenario("fade-carousel", "the highlight fade and growth, the label text, and the scrolling carousel")]
	public static void FadeCarousel() {
		Application.LoadLevel("FxFade");
		for (int n = 0; n < 3; n++) {
			// The first sample comes at about 0.05 s and the next two 0.5 s apart, near 0.55 and
			// 1.05 s, around the highlight's 1 s duration.
			Host.RunFor(n == 0 ? 0.05f : 0.5f);
			PrintFade();
		}
		ScaleAndFadeOut fade = UnityEngine.Object.FindObjectOfType<ScaleAndFadeOut>();
		Console.WriteLine("the highlight grows from scale 1");
		// Animate(Vector3.one) restarts the growth from scale 1.
		fade.Animate(Vector3.one);
		// fade is checked on every pass because destroyOnEnd removes the highlight. A destroyed
		// Unity object compares equal to null, so the loop stops and the print reports it
		// destroyed.
		for (int n = 0; n < 3 && fade != null; n++) {
			Host.RunFor(0.45f);
			Console.WriteLine(T() + (fade != null ? "highlight scale " + fade.transform.localScale.x.ToString("0.00") : "highlight destroyed"));
		}
		PrintCarousel();
		// ElementAt(2) is the third child of the carousel.
		GameObject sprite = GO.Children(GameObject.Find("Carousel")).ElementAt(2).transform.Find("Sprite").gameObject;
		Console.WriteLine("the player taps the third button");
		// lastHit is set to a hit on the sprite's collider before OnClick, so code that reads
		// UICamera.lastHit during the click sees the tapped button.
		UICamera.lastHit = new RaycastHit { collider = sprite.GetComponent<Collider>() };
		sprite.GetComponent<UIButtonMessage>().OnClick();
		for (int n = 0; n < 3; n++) {
			Host.Step();
			PrintCarousel();
		}
	}
}
