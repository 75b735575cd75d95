// Plays the parts of the Unity scene file and the touch screen: builds the game's objects, sets the
// panels' public fields and wires each button to its method as the scene does, then plays taps.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using unitycoder_MobilePaint;

public class Scene
{
	/// <summary>
	/// Everything built below hangs under this root except the panel prefabs. The controller
	/// parents the copies it shows to Managers' parent, which is this root, so paths such as
	/// MainMenu/Play resolve from here.
	/// </summary>
	public GameObject root;

	public Scene()
	{
		// Clears the object list, the pending Starts and the Invokes, so a second Scene, as each
		// test builds, finds none of an earlier scene's objects through FindObjectOfType.
		Engine.Reset ();
		root = new GameObject ("Scene");
		// While the root is inactive, AddComponent wakes nothing. No Awake, OnEnable or Start runs
		// until every field below is set and the root is activated at the end.
		root.SetActive (false);

		GameObject managers = Add (root, "Managers");
		GameNavigationController nav = managers.AddComponent<GameNavigationController> ();
		GameManager gm = managers.AddComponent<GameManager> ();
		gm.moreAppsUrl = "https://example.com/more-games";
		managers.AddComponent<SoundManager> ().buttonClick = Add<AudioSource> (managers, "Click");
		managers.AddComponent<EmitShineParticles> ().shine = Add<ParticleSystem> (managers, "Shine");

		MainMenuPanel menu = Panel<MainMenuPanel> ("MainMenu");
		// These handlers are bound to the prefab's component. When the controller copies the
		// prefab, Instantiate points them at the copy's component, so a shown menu calls its own
		// panel.
		Button (menu.gameObject, "Play", menu.PlayButton);
		Button (menu.gameObject, "Store", menu.StoreButton);
		Button (menu.gameObject, "PrivacyPolicy", menu.OnPrivacyPolicyClicked);
		Button (menu.gameObject, "MoreGames", menu.OnMoreGamesButtonClicked);
		Button (menu.gameObject, "DailyBonus", menu.OnDailyBonusButtonClicked);
		Button (menu.gameObject, "Feedback", menu.OnFeedbackButtonClicked);

		HandWashPanel wash = Panel<HandWashPanel> ("HandWash");
		wash.tableItems = new GameObject[4];
		wash.screenItems = new GameObject[4];
		for (int n = 0; n < 4; n++)
		{
			// A fresh string each pass: the lambda captures it, whereas capturing n would give
			// every button the loop's last value, 4.
			string key = n.ToString ();
			wash.tableItems[n] = Button (wash.gameObject, "Table" + n, () => wash.TableItemListner (key));
			wash.tableItems[n].AddComponent<TweenScale> ();
			HandWashScreenItem screen = Add<HandWashScreenItem> (wash.gameObject, "Screen" + n);
			screen.handWashPanel = wash;
			Button (screen.gameObject, "Done", screen.OnDoneClicked);
			wash.screenItems[n] = Hide (screen.gameObject);
		}
		wash.nextButton = Hide (Button (wash.gameObject, "Next", wash.NextButton));

		HandDecorationPanel deco = Panel<HandDecorationPanel> ("HandDecoration");
		GameObject d = deco.gameObject;
		// Slot 1, the hand's skin, can only be filled once the Hand object exists, two lines down.
		deco.screenTextures = new[] { Add<UITexture> (d, "Background"), null };
		GameObject hand = deco.CompletePanelThings = Add<UIWidget> (d, "Hand").gameObject;
		deco.screenTextures[1] = Add<UITexture> (hand, "Skin");
		// NailTexture and nailContainer are one and the same array, so filling nailContainer in
		// the loop fills NailTexture too.
		deco.NailTexture = deco.nailContainer = new UITexture[5];
		deco.PattrenTexture = new UITexture[5];
		deco.gemParent = new GameObject[5];
		deco.fingerContainer = new UITexture[5];
		for (int n = 0; n < 5; n++)
		{
			string key = n.ToString ();
			GameObject nail = Add<UIPanel> (hand, "Nail" + n).gameObject;
			UITexture polish = deco.nailContainer[n] = Add<UITexture> (nail, "Polish");
			// Each polish starts with a texture named Nail0 to Nail4; the tests read these names
			// back from the canvas and the nails.
			polish.mainTexture = new Texture2D { name = "Nail" + n };
			deco.PattrenTexture[n] = Add<UITexture> (nail, "Pattern");
			Add (deco.gemParent[n] = Add (nail, "Gems"), "GemContainer");
			// polish is declared inside the loop, so each nail's handler passes its own key and
			// its own Polish texture.
			nail.AddComponent<UIButton> ().onClick = () => deco.NailListner (key, polish);
			deco.fingerContainer[n] = Add<UITexture> (hand, "Finger" + n);
			deco.fingerContainer[n].gameObject.AddComponent<UIButton> ().onClick = () => deco.FingerListner (key);
		}
		deco.guid = Hide (Add (hand, "RingGuide"));
		deco.nailsGuid = Add (hand, "NailGuide");
		GameObject tools = Add (hand, "Menu");
		deco.itemsToTurnOff = new[] { tools };
		// Tab0 to Tab3 call TableItemListner with "0" to "3", in the same order as the four grids
		// below.
		Tabs (tools, deco.TableItemListner);
		// Cells are named by their dictionary key, so the handler gets the key and the grid's
		// name, such as "1" and "Rings".
		Action<GameObject, string> choose = (cell, grid) => deco.OnItemClicked (cell.name, grid);
		deco.SubScrollViews = new[] {
			Grid (tools, "Nails", gm.nailsDictionary, out deco.nailsInGrid, choose, null),
			Hide (Grid (tools, "Skins", gm.skinShadesDictionary, out deco.skinsInGrid, choose, null)),
			Hide (Grid (tools, "Rings", gm.RingsDictionary, out deco.ringsInGrid, choose, null)),
			Hide (Grid (tools, "Backgrounds", gm.backgroundsDictionary, out deco.backgroundsInGrid, choose, null)) };
		Button (tools, "RemoveRings", deco.RemoveRings);
		Button (tools, "Home", deco.OnClickHomeButton);
		GameObject next = Hide (Button (tools, "Next", deco.OnNextButtonClicked));
		GameObject photo = deco.photoPanel = Hide (Add (d, "Photo"));
		// SendMessage looks up OnShareButtonClicked by name on each component of the decoration
		// panel, private ones included, instead of binding a delegate here.
		Button (photo, "Share", () => d.SendMessage ("OnShareButtonClicked"));
		Button (photo, "Replay", deco.OnReplayClicked);
		Button (photo, "Home", deco.OnClickHomeButton);

		GameObject f = deco.isolatedFingerScene = Hide (Add<UIPanel> (d, "FingerScene").gameObject);
		IsolatedFingerPanel finger = f.AddComponent<IsolatedFingerPanel> ();
		finger.currentPanel = f;
		finger.handDecorationPanel = hand;
		finger.NextButton = next;
		finger.fingerTexture = Add<UITexture> (f, "Finger");
		deco.paintNailPanel = Add<UIPanel> (f, "Nail");
		finger.nailPanelTexture = Add<UITexture> (deco.paintNailPanel.gameObject, "Canvas");
		finger.Pattren = Add<UITexture> (deco.paintNailPanel.gameObject, "Pattern");
		finger.screenTextures = new[] { finger.Pattren };
		MobilePaint paint = deco.nailPainter = Add<MobilePaint> (f, "MobilePaint");
		paint.canvas = finger.nailPanelTexture;
		finger.mobilepaint = paint.gameObject;
		finger.panningObject = Hide (Add (f, "Panning"));
		finger.gemContainerParent = Add (f, "GemContainerParent");
		// The handler reads UIButton.current, which Click sets to the tapped button. Any copy of
		// this hidden template therefore passes its own object, not the template.
		finger.gem = Hide (Button (f, "Gem", () => finger.OngemClicked (UIButton.current.gameObject)));
		finger.gem.AddComponent<UITexture> ();
		finger.preview = Add<UITexture> (f, "Preview");
		finger.handGesture = Hide (Add (f, "HandGesture"));
		Tabs (f, finger.TableItemListner);
		Action<GameObject, string> pick = (cell, grid) => finger.OnItemClicked (cell.GetComponent<UISprite> (), grid);
		finger.SubScrollViews = new[] {
			Grid (f, "Polish", gm.nailcolorDictionary, out finger.nailsColorInGrid, pick, key => "Polish-" + key),
			Hide (Grid (f, "Gems", gm.gemsDictionary, out finger.gemsInGrid, pick, key => "Gem-" + key)),
			Hide (Grid (f, "Patterns", gm.pattrenDictionary, out finger.patternsInGrid, pick, key => "Pattern-" + key)),
			Hide (Grid (f, "PolishReversed", gm.nailcolorDictionary, out finger.nailsColorInGridReversed, pick, key => "Polish-" + (31 - int.Parse (key)))) };
		Button (f, "ApplyAll", finger.ApplyDecoration);
		Button (f, "ApplyOne", finger.ApplyOnOne);
		Button (f, "Delete", finger.OnDeleteclicked);
		Button (f, "RemovePattern", finger.RemoveNailPattern);

		PrivacyPolicyPanel privacy = Panel<PrivacyPolicyPanel> ("PrivacyPolicy");
		Button (privacy.gameObject, "OK", privacy.OnOkButtonClicked);
		WatchVideoPopUp popup = Panel<WatchVideoPopUp> ("WatchVideo");
		popup.itemText = Add<UILabel> (popup.gameObject, "Text");
		popup.itemSprite = Add<UISprite> (popup.gameObject, "Sprite");
		Button (popup.gameObject, "Watch", popup.OnWatchButtonClicked);
		Button (popup.gameObject, "Close", popup.OnCloseButtonClicked);
		// One panel a GameState, in its order; the panels that have no script only close.
		nav.panels = new[] { menu.gameObject, wash.gameObject, d, Popup ("Store", nav), privacy.gameObject,
			Popup ("DailyBonus", nav), Popup ("RateUs", nav), popup.gameObject };

		// Activating the root runs Awake and OnEnable top-down on every active object under it.
		// The prefabs have no parent and are hidden, so they stay asleep until copied.
		root.SetActive (true);
		// A zero step runs the pending Starts, so the controller's Start pushes the main menu
		// before the first command is read.
		Engine.Step (0);
	}

	static GameObject Add(GameObject parent, string name)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(GameObject parent, string name) where T : Component
	{
		return Add (parent, name).AddComponent<T> ();
	}

	static GameObject Hide(GameObject go)
	{
		go.SetActive (false);
		return go;
	}

	/// <summary>
	/// A panel prefab: it stays out of the scene, and the controller shows copies of it.
	/// </summary>
	static T Panel<T>(string name) where T : Component
	{
		// With no parent, a prefab is out of reach of Find and Show; only its copies appear under
		// the root.
		return Hide (new GameObject (name)).AddComponent<T> ();
	}

	static GameObject Popup(string name, GameNavigationController nav)
	{
		GameObject panel = Hide (new GameObject (name));
		// PopMenu's target, the controller, lies outside the popup. Instantiate therefore leaves
		// that target as it is, and every copy closes through the one controller.
		Button (panel, "Close", nav.PopMenu);
		return panel;
	}

	static GameObject Button(GameObject parent, string name, Action click)
	{
		UIButton button = Add<UIButton> (parent, name);
		button.onClick = click;
		return button.gameObject;
	}

	static void Tabs(GameObject parent, Action<string> listner)
	{
		for (int n = 0; n < 4; n++)
		{
			string key = n.ToString ();
			Button (parent, "Tab" + n, () => listner (key));
		}
	}

	/// <summary>
	/// A cell a dictionary key, named by it, with its lock overlay as child 0.
	/// </summary>
	static GameObject Grid(GameObject parent, string name, Dictionary<string, Item> items, out GameObject[] cells,
		Action<GameObject, string> click, Func<string, string> sprite)
	{
		GameObject grid = Add (parent, name);
		// Each cell's handler reads UIButton.current, so a tap on a copied cell passes that copy.
		// The captured grid name tells the handler which grid the cell came from.
		cells = items.Keys.Select (key => Button (grid, key, () => click (UIButton.current.gameObject, name))).ToArray ();
		foreach (GameObject cell in cells)
		{
			Add (cell, "Lock");
			// Only the finger scene's grids pass a sprite function. The decoration grids' cells
			// get no UISprite, and their handler reads the cell's name instead.
			if (sprite != null)
				cell.AddComponent<UISprite> ().spriteName = sprite (cell.name);
		}
		return grid;
	}

	/// <summary>
	/// The object at a path of names from the root, joined by '/'.
	/// </summary>
	public GameObject Find(string path)
	{
		// Each segment takes the first child of that name, whether active or not; an unknown name
		// gives null.
		Transform t = root.transform;
		foreach (string name in path.Split ('/'))
		{
			t = Enumerable.Range (0, t.childCount).Select (t.GetChild).FirstOrDefault (c => c.gameObject.name == name);
			if (t == null)
				return null;
		}
		return t.gameObject;
	}

	/// <summary>
	/// A touch: the button fires only when it is on screen and enabled. Then time passes.
	/// </summary>
	public void Run(string command)
	{
		if (command.StartsWith ("tap "))
		{
			GameObject go = Find (command.Substring (4));
			// The checks run in order: first a path that is missing or has no UIButton, then an
			// object hidden by itself or by an ancestor, then a disabled button. Only a button
			// that passes all three is clicked.
			UIButton button = go == null ? null : go.GetComponent<UIButton> ();
			if (button == null)
				Console.WriteLine ("No button there");
			else if (!go.activeInHierarchy)
				Console.WriteLine ("Not on screen");
			else if (!button.isEnabled)
				Console.WriteLine ("Disabled");
			else
				button.Click ();
		}
		else if (command == "show")
			Show (root.transform, "");
		else
			Console.WriteLine ("Commands: tap PATH, show");
		// Every command, unknown ones too, advances the clock by half a second. Pending Starts
		// run, and any Invoke due within that time fires before the next command.
		Engine.Step (0.5f);
	}

	static void Show(Transform parent, string indent)
	{
		for (int n = 0; n < parent.childCount; n++)
		{
			GameObject go = parent.GetChild (n).gameObject;
			// An inactive object is skipped along with its whole subtree, so the listing shows
			// only what is on screen.
			if (!go.activeSelf)
				continue;
			UITexture texture = go.GetComponent<UITexture> ();
			UISprite sprite = go.GetComponent<UISprite> ();
			UILabel label = go.GetComponent<UILabel> ();
			UIPanel panel = go.GetComponent<UIPanel> ();
			UIRect rect = go.GetComponent<UIRect> ();
			UIButton button = go.GetComponent<UIButton> ();
			MobilePaint paint = go.GetComponent<MobilePaint> ();
			float scale = go.transform.localScale.x;
			Console.WriteLine (indent + go.name
				+ (texture != null && texture.mainTexture != null ? " texture=" + texture.mainTexture.name : "")
				+ (sprite != null ? " sprite=" + sprite.spriteName : "")
				+ (label != null ? " text=\"" + label.text + "\"" : "")
				+ (panel != null && panel.clipTexture != null ? " clip=" + panel.clipTexture.name : "")
				+ (rect != null && rect.alpha < 1 ? " alpha=" + rect.alpha : "")
				+ (button != null && !button.isEnabled ? " disabled" : "")
				+ (scale != 1 ? " scale=" + scale : "")
				+ (paint != null ? string.Format (" brush={0} color={1:0.##},{2:0.##},{3:0.##}", paint.brushSize, paint.paintColor.r, paint.paintColor.g, paint.paintColor.b) : ""));
			Show (go.transform, indent + "  ");
		}
	}
}
