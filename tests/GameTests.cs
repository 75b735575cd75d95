/*
 * Drives the game through Scene.Run taps and checks what the built objects then hold: which paths
 * are on screen, texture and sprite names, paint colour and brush size, child counts, and lines
 * printed by the stubs. The console is redirected into a StringWriter so that printed ads, sounds,
 * URLs and shares can be asserted on. Tests must not run in parallel, because Engine's lists and
 * the console are static, process-wide state that each new Scene resets or replaces. H and F name
 * the hand and the isolated finger scene inside the decoration panel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using unitycoder_MobilePaint;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test builds the start's scene afresh and plays taps through it as a user would.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Gems is where the tests expect gems tapped in the finger scene to land, inside
	/// GemContainerParent.
	/// </summary>
	const string H = "HandDecoration/Hand", F = "HandDecoration/FingerScene", Gems = F + "/GemContainerParent/GemContainer";
	static readonly string[] grids = { "Nails", "Skins", "Rings", "Backgrounds" };
	readonly StringWriter log = new StringWriter ();
	readonly Scene scene;
	readonly GameManager gm;

	public GameTests()
	{
		// Redirected before the Scene is built, so lines printed at start-up, such as the hidden
		// banner, reach the log.
		Console.SetOut (log);
		scene = new Scene ();
		// Resolves to this scene's GameManager, the only one left after the engine reset.
		gm = Singleton<GameManager>.Instance;
	}

	void Tap(params string[] paths)
	{
		foreach (string path in paths)
			scene.Run ("tap " + path);
	}

	bool Shown(string path) { GameObject go = scene.Find (path); return go != null && go.activeInHierarchy; }
	T Get<T>(string path) where T : Component { return scene.Find (path).GetComponent<T> (); }
	string TextureName(string path) { Texture t = Get<UITexture> (path).mainTexture; return t == null ? null : t.name; }

	void WashThenDecorate()
	{
		Tap ("MainMenu/Play");
		for (int n = 0; n < 4; n++)
			Tap ("HandWash/Table" + n, "HandWash/Screen" + n + "/Done");
		Tap ("HandWash/Next");
	}

	[Fact]
	public void MainMenuOpensEachPanelAndComesBack()
	{
		Assert.True (Shown ("MainMenu"));
		Assert.Contains ("Ad: banner hidden", log.ToString ());
		Assert.Contains ("Screen view: MainMenuScene", log.ToString ());
		// Feedback opens the RateUs popup; the other two open panels of their own name.
		foreach (var pair in new[] { Tuple.Create ("Store", "Store"), Tuple.Create ("DailyBonus", "DailyBonus"), Tuple.Create ("Feedback", "RateUs") })
		{
			Tap ("MainMenu/" + pair.Item1);
			Assert.True (Shown (pair.Item2));
			Assert.False (Shown ("MainMenu"));
			Tap (pair.Item2 + "/Close");
			Assert.False (Shown (pair.Item2));
			Assert.True (Shown ("MainMenu"));
		}
		Tap ("MainMenu/PrivacyPolicy");
		Assert.True (Shown ("PrivacyPolicy"));
		Tap ("PrivacyPolicy/OK");
		Assert.Contains ("Sound plays: Click", log.ToString ());
		Assert.True (Shown ("MainMenu"));
		Tap ("MainMenu/MoreGames");
		Assert.Contains ("Open URL: " + gm.moreAppsUrl, log.ToString ());
		Tap ("MainMenu/Play");
		Assert.True (Shown ("HandWash"));
		Assert.False (Shown ("MainMenu"));
	}

	[Fact]
	public void HandWashStepsGoInOrderThenNextOpensDecoration()
	{
		Tap ("MainMenu/Play");
		Assert.Contains ("Ad: banner shown", log.ToString ());
		Assert.Contains ("Ad: interstitial MAINMENU", log.ToString ());
		for (int n = 0; n < 4; n++)
		{
			// Exactly one table item is enabled each round: the one whose step comes next.
			Assert.Equal (new[] { n }, Enumerable.Range (0, 4).Where (k => Get<UIButton> ("HandWash/Table" + k).isEnabled));
			Assert.False (Shown ("HandWash/Next"));
			// The next item wraps round: when n is 3 this taps Table0, which is disabled, so Run
			// prints Disabled and no screen opens.
			Tap ("HandWash/Table" + (n + 1) % 4);
			Assert.False (Shown ("HandWash/Screen" + (n + 1) % 4));
			Tap ("HandWash/Table" + n);
			Assert.True (Shown ("HandWash/Screen" + n));
			Tap ("HandWash/Screen" + n + "/Done");
			Assert.False (Shown ("HandWash/Screen" + n));
		}
		Assert.True (Shown ("HandWash/Next"));
		Tap ("HandWash/Next");
		Assert.True (Shown ("HandDecoration"));
		Assert.False (Shown ("HandWash"));
	}

	[Fact]
	public void DecoratingTheHand()
	{
		WashThenDecorate ();
		foreach (string grid in grids)
		{
			// With three items and one locked, only cell 2 of each grid shows its lock.
			Assert.False (scene.Find (H + "/Menu/" + grid + "/1/Lock").activeSelf);
			Assert.True (scene.Find (H + "/Menu/" + grid + "/2/Lock").activeSelf);
		}
		for (int k = 0; k < 4; k++)
		{
			Tap (H + "/Menu/Tab" + k);
			Assert.Equal (new[] { grids[k] }, grids.Where (g => Shown (H + "/Menu/" + g)));
		}
		Tap (H + "/Menu/Tab0", H + "/Menu/Nails/1");
		// Choosing nail shape 1 sets a clip texture named "1" on the finger scene's nail and on
		// all five hand nails.
		Assert.Equal ("1", Get<UIPanel> (F + "/Nail").clipTexture.name);
		for (int n = 0; n < 5; n++)
			Assert.Equal ("1", Get<UIPanel> (H + "/Nail" + n).clipTexture.name);
		Tap (H + "/Menu/Tab1", H + "/Menu/Skins/1");
		Assert.Equal ("1", TextureName (H + "/Skin"));
		Tap (H + "/Menu/Tab2", H + "/Menu/Rings/1");
		Assert.True (Shown (H + "/RingGuide"));
		// A tapped finger takes the ring chosen last: Finger4 gets ring 1 from the earlier tap,
		// and Finger0 gets ring 0.
		Tap (H + "/Finger4", H + "/Menu/Rings/0", H + "/Finger0");
		Assert.Equal ("1", TextureName (H + "/Finger4"));
		Assert.Equal ("0", TextureName (H + "/Finger0"));
		Assert.False (Shown (H + "/RingGuide"));
		Tap (H + "/Menu/RemoveRings");
		Assert.All (Enumerable.Range (0, 5), n => Assert.Null (TextureName (H + "/Finger" + n)));
		Tap (H + "/Menu/Tab3", H + "/Menu/Backgrounds/1");
		Assert.Equal ("1", TextureName ("HandDecoration/Background"));
		Tap (H + "/Nail0");
		Assert.Equal ("1", TextureName (F + "/Finger"));
	}

	[Fact]
	public void PaintingANail()
	{
		WashThenDecorate ();
		Tap (H + "/Nail2");
		Assert.True (Shown (F));
		Assert.False (Shown (H));
		Texture canvas = Get<UITexture> (F + "/Nail/Canvas").mainTexture;
		Assert.Equal ("Nail2", canvas.name);
		// The canvas holds a copy of the nail's texture: same name, different object.
		Assert.NotSame (Get<UITexture> (H + "/Nail2/Polish").mainTexture, canvas);

		MobilePaint paint = Get<MobilePaint> (F + "/MobilePaint");
		// Polish/5 gives colour 5 and brush 55. The reversed grid's cell 5 gives colour 26, which
		// is 31 - 5, and brush 20.
		Tap (F + "/Tab0", F + "/Polish/5");
		Assert.Equal (gm.nailPolishColors[5], paint.paintColor);
		Assert.Equal (55, paint.brushSize);
		Assert.True (Shown (F + "/HandGesture"));
		Tap (F + "/Tab1", F + "/PolishReversed/5");
		Assert.Equal (gm.nailPolishColors[26], paint.paintColor);
		Assert.Equal (20, paint.brushSize);

		Tap (F + "/Tab2", F + "/Gems/0", F + "/Gems/1", F + "/Gems/0");
		Transform container = scene.Find (Gems).transform;
		// Tapping Gem 0, Gem 1 and Gem 0 again adds three gems; a repeated choice adds another gem
		// rather than being ignored.
		Assert.Equal (3, container.childCount);
		Tap (Gems + "/Gem");
		Assert.Same (container.GetChild (0).gameObject, gm.currentlyClickedGem);
		// Deleting the selected first gem leaves Gem 1 and Gem 0. The selection moves to the last
		// child, a Gem 0, so the preview shows "0".
		Tap (F + "/Delete");
		Assert.Equal (2, container.childCount);
		Assert.Same (container.GetChild (1).gameObject, gm.currentlyClickedGem);
		Assert.Equal ("0", TextureName (F + "/Preview"));
		// Two more deletes empty the container and clear the preview.
		Tap (F + "/Delete", F + "/Delete");
		Assert.Equal (0, container.childCount);
		Assert.Null (TextureName (F + "/Preview"));

		Tap (F + "/Tab3", F + "/Patterns/1");
		Assert.Equal ("1", TextureName (F + "/Nail/Pattern"));
		Tap (F + "/RemovePattern");
		Assert.Null (TextureName (F + "/Nail/Pattern"));
	}

	[Fact]
	public void ApplyingToAllNailsThenToOne()
	{
		WashThenDecorate ();
		Tap (H + "/Nail2", F + "/Tab2", F + "/Gems/0", F + "/Tab3", F + "/Patterns/1");
		Texture painted = Get<UITexture> (F + "/Nail/Canvas").mainTexture;
		Tap (F + "/ApplyAll");
		// Expected x scale of the gem container on nails 0 to 4.
		float[] scales = { 0.1f, 0.15f, 0.15f, 0.15f, 0.25f };
		for (int n = 0; n < 5; n++)
		{
			Texture polish = Get<UITexture> (H + "/Nail" + n + "/Polish").mainTexture;
			Assert.Equal ("Nail2", polish.name);
			// Every nail gets its own copy of the painted texture, named after the nail that was
			// opened, Nail2.
			Assert.NotSame (painted, polish);
			Assert.Equal ("1", TextureName (H + "/Nail" + n + "/Pattern"));
			Transform gems = scene.Find (H + "/Nail" + n + "/Gems").transform;
			Assert.Equal (1, gems.childCount);
			Assert.Equal ("GemContainer", gems.GetChild (0).gameObject.name);
			Assert.Equal (scales[n], gems.GetChild (0).localScale.x);
			Assert.Equal (1, gems.GetChild (0).childCount);
		}
		// The gems have moved to the nails, leaving the finger scene's container parent empty.
		Assert.Equal (0, scene.Find (F + "/GemContainerParent").transform.childCount);
		Assert.True (Shown (H + "/Menu/Next"));
		Assert.False (Shown (F));

		Texture nail3 = Get<UITexture> (H + "/Nail3/Polish").mainTexture;
		Tap (H + "/Nail4");
		Assert.Equal ("1", TextureName (F + "/Nail/Pattern"));
		Transform container = scene.Find (Gems).transform;
		// Opening Nail4 again brings back its pattern and a gem container at full scale.
		Assert.Equal (1f, container.localScale.x);
		Tap (F + "/Tab2", F + "/Gems/1", F + "/ApplyOne");
		// ApplyOne moves this same container to Nail4 and scales it to 0.25. The container keeps
		// the gem already there alongside the new one, while Nail3 keeps its gem and its polish.
		Assert.Same (container, scene.Find (H + "/Nail4/Gems/GemContainer").transform);
		Assert.Equal (0.25f, container.localScale.x);
		Assert.Equal (2, container.childCount);
		Assert.Equal (1, scene.Find (H + "/Nail3/Gems/GemContainer").transform.childCount);
		Assert.Same (nail3, Get<UITexture> (H + "/Nail3/Polish").mainTexture);
		Assert.True (Shown (H));
		// The stub's TweenAlpha sets alpha at once, so the hand is fully opaque straight away; the
		// component only shows that TweenAlpha.Begin was called.
		Assert.Equal (1f, Get<UIWidget> (H).alpha);
		Assert.NotNull (Get<TweenAlpha> (H));
	}

	[Fact]
	public void LockedItemsOpenTheUnlockPopupAndStayLocked()
	{
		WashThenDecorate ();
		// Sprite names expected for cell 2, the locked one, of each decoration grid.
		string[] sprites = { "Nail-shape-2", "Hand-2", "Ring-2", "Background-2" };
		var items = new[] { gm.nailsDictionary, gm.skinShadesDictionary, gm.RingsDictionary, gm.backgroundsDictionary };
		for (int k = 0; k < 4; k++)
		{
			Tap (H + "/Menu/Tab" + k, H + "/Menu/" + grids[k] + "/2");
			Assert.True (Shown ("WatchVideo"));
			Assert.False (Shown ("HandDecoration"));
			Assert.Equal (sprites[k], Get<UISprite> ("WatchVideo/Sprite").spriteName);
			Assert.Equal (items[k]["2"].itemName, Get<UILabel> ("WatchVideo/Text").text);
			Tap ("WatchVideo/Close");
			Assert.True (Shown (H));
		}
		Tap (H + "/Nail0", F + "/Tab2", F + "/Gems/2");
		Assert.Equal ("Gem-2", Get<UISprite> ("WatchVideo/Sprite").spriteName);
		Assert.Equal (gm.gemsDictionary["2"].itemName, Get<UILabel> ("WatchVideo/Text").text);
		// No ad network answers, so the gem stays locked and the popup stays open.
		Tap ("WatchVideo/Watch");
		Assert.True (gm.gemsDictionary["2"].isLocked);
		Assert.True (Shown ("WatchVideo"));
		Tap ("WatchVideo/Close");
		Assert.True (Shown (F));
		// Closing returns to the finger scene with the gem's lock still shown.
		Assert.True (Shown (F + "/Gems/2/Lock"));
	}

	[Fact]
	public void ACompletedVideoUnlocksTheItemAndHidesItsLock()
	{
		WashThenDecorate ();
		Tap (H + "/Menu/Nails/2", "WatchVideo/Watch");
		// Plays the ad network's part by completing the video that Watch asked for.
		AdvertisementManager.Instance.CompleteRewardedVideo ();
		Assert.False (gm.nailsDictionary["2"].isLocked);
		Assert.True (Shown (H));
		Assert.False (Shown (H + "/Menu/Nails/2/Lock"));
		Tap (H + "/Nail0", F + "/Tab2", F + "/Gems/2", "WatchVideo/Watch");
		AdvertisementManager.Instance.CompleteRewardedVideo ();
		Assert.True (Shown (F));
		Assert.False (Shown (F + "/Gems/2/Lock"));
	}

	[Fact]
	public void FinishingShowsThePhotoThenReplayAndHome()
	{
		WashThenDecorate ();
		Tap (H + "/Nail2", F + "/ApplyAll", H + "/Menu/Next");
		Assert.False (Shown (H + "/Menu"));
		Assert.True (Shown ("HandDecoration/Photo"));
		Assert.Contains ("Particles play: Shine", log.ToString ());
		Assert.Contains ("Ad: interstitial GAMEOVER", log.ToString ());
		Assert.True (AdvertisementManager.Instance.firstSessionPlayed);
		Tap ("HandDecoration/Photo/Share");
		Assert.Contains ("Share: ", log.ToString ());
		Tap ("HandDecoration/Photo/Replay");
		Assert.True (Shown ("HandWash"));
		Assert.False (Shown ("HandDecoration"));
		// Replay opens the hand wash afresh: the first table item is enabled again and Next is
		// hidden.
		Assert.True (Get<UIButton> ("HandWash/Table0").isEnabled);
		Assert.False (Shown ("HandWash/Next"));
		WashThenDecorate ();
		Assert.True (Shown (H + "/Menu"));
		Assert.False (Shown ("HandDecoration/Photo"));
		// The new decoration panel starts from the untouched polish texture, Nail0.
		Assert.Equal ("Nail0", TextureName (H + "/Nail0/Polish"));
		Tap (H + "/Nail0", F + "/ApplyAll", H + "/Menu/Next", "HandDecoration/Photo/Home");
		Assert.True (Shown ("MainMenu"));
		Assert.False (Shown ("HandDecoration"));
	}
}
