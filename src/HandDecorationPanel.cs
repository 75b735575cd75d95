/*
 * Drives the hand decoration screen: players pick nail shapes, skin shades, rings and backgrounds
 * from four tabbed grids, and tapping a nail opens the isolated finger scene for painting. A
 * locked item in any tab goes through the same unlock flow, which fills the InAppPurchases fields
 * and pushes the WatchVideoPopUp state. State moves through the GameManager singleton. NailListner
 * and SetNailNumber record the tapped nail, the finger scene fills decoratedNail, decoratedPattren
 * and decoratedGems, and PlaceDecoratedNails copies them back onto one nail or all five. A ring
 * takes two taps: an item click stores the ring's name and a finger tap applies it.
 */
using UnityEngine;
using System;

/// <summary>
/// Class specifies what happens when a user clicks on the Hand Decorate Menu.
/// </summary>
public class HandDecorationPanel: BasePanel
{
	public GameObject[] nailsInGrid, skinsInGrid, ringsInGrid, backgroundsInGrid;
	public GameObject[] SubScrollViews;
	public UITexture backGround;
	public UITexture[] screenTextures;
	/// <summary>
	/// Each array is indexed by nail; OnItemClicked reaches the UIPanel on the parent of each of
	/// the five nailContainer entries to set the nail shape clip.
	/// </summary>
	public UITexture[] nailContainer, shadowContainer, highlightsContainer, fingerContainer;
	public GameObject guid;
	
	private int fingerNumber;
	int selectedTab;
	/// <summary>
	/// Set by OnItemClicked on the ring tab and read by FingerListner; both stay null until a ring
	/// is clicked.
	/// </summary>
	string ringItemName, ringParentName;
	
	public GameObject nailsGuid;
	public GameObject isolatedFingerScene,CompletePanelThings;
	/// <summary>
	/// NailTexture, PattrenTexture and gemParent are five-slot arrays indexed by nail number 0 to
	/// 4, the same index stored in GameManager.previousTappedNail.
	/// </summary>
	public UITexture[] NailTexture;
	public unitycoder_MobilePaint.MobilePaint nailPainter;
	public SetRenderQueue nailTextureRenderQueue;

	public UITexture[] PattrenTexture;
	GameObject placedGems;
	public GameObject[] gemParent;
	
	public UIPanel paintNailPanel;

	public GameObject[] itemsToTurnOff;
	public GameObject photoPanel;
	
	private void Start()
	{
		// Unloads unreferenced assets and forces a collection before the grids are set up, then
		// refreshes the grid overlays in the same way InitializeItems does.
		Resources.UnloadUnusedAssets ();
        System.GC.Collect();
        InitializeNailsArray();
        InitializeSkinsArray();
        InitializeRingsArray();
        InitializeBackGroundsArray();
		GoogleAnalytics.LogScreenView ("HandDecorationPanel");
	}

    /// <summary>
    /// Runs the same four refreshes as Start, and is public so the overlays can be refreshed again
    /// after Start.
    /// </summary>
    public void InitializeItems()
    {
        InitializeNailsArray();
        InitializeSkinsArray();
        InitializeRingsArray();
        InitializeBackGroundsArray();
    }
	
	/// <summary>
	/// Walks the nail dictionary keys with a running counter, so the n-th key maps to
	/// nailsInGrid[n]. The grid must list its cells in key enumeration order and hold at least as
	/// many cells as there are keys. For each unlocked item the cell's first child is hidden.
	/// Locked cells are left as they are, so this never re-shows a child.
	/// </summary>
	public void InitializeNailsArray()
	{
		int tempCounter = 0;
		foreach (var item in Singleton<GameManager>.Instance.nailsDictionary.Keys) {
			if(!Singleton<GameManager>.Instance.nailsDictionary[item].isLocked)
			{
				nailsInGrid[tempCounter].transform.GetChild(0).gameObject.SetActive(false);
			}
			
			tempCounter++;
		}
	}
	
	/// <summary>
	/// Uses the same key-to-cell pairing as InitializeNailsArray, over the skin shades and
	/// skinsInGrid.
	/// </summary>
	public void InitializeSkinsArray()
	{
		int tempCounter = 0;
		foreach (var item in Singleton<GameManager>.Instance.skinShadesDictionary.Keys) {
			if(!Singleton<GameManager>.Instance.skinShadesDictionary[item].isLocked)
			{
				skinsInGrid[tempCounter].transform.GetChild(0).gameObject.SetActive(false);
			}
			
			tempCounter++;
		}
	}
	
	/// <summary>
	/// Uses the same key-to-cell pairing, over the rings and ringsInGrid.
	/// </summary>
	public void InitializeRingsArray()
	{
		int tempCounter = 0;
		foreach (var item in Singleton<GameManager>.Instance.RingsDictionary.Keys) {
			if(!Singleton<GameManager>.Instance.RingsDictionary[item].isLocked)
			{
				ringsInGrid[tempCounter].transform.GetChild(0).gameObject.SetActive(false);
			}
			
			tempCounter++;
		}
	}
	
	/// <summary>
	/// Uses the same key-to-cell pairing, over the backgrounds and backgroundsInGrid.
	/// </summary>
	public void InitializeBackGroundsArray()
	{
		int tempCounter = 0;
		foreach (var item in Singleton<GameManager>.Instance.backgroundsDictionary.Keys) {
			if(!Singleton<GameManager>.Instance.backgroundsDictionary[item].isLocked)
			{
				backgroundsInGrid[tempCounter].transform.GetChild(0).gameObject.SetActive(false);
			}
			
			tempCounter++;
		}
	}
	
	/// <summary>
	/// The tab index is kept in selectedTab, and OnItemClicked uses it to decide which dictionary an
	/// item name belongs to. The index must be 0 to 3, because only four sub scroll views exist.
	/// </summary>
	public void TableItemListner (string name)
	{
		// Tab clicks are ignored while a Chartboost impression is on screen; most buttons in this
		// class use the same guard.
		if(!ChartboostSDK.Chartboost.isImpressionVisible())
		{
			// int.Parse throws on a non-numeric name. Activating the chosen view first and then
			// hiding the other three leaves one view showing; for example, name "2" shows view 2
			// and hides views 0, 1 and 3.
			selectedTab = int.Parse(name);
			SubScrollViews[selectedTab].SetActive(true);
			
			for(int j=0;j<4;j++)
			{
				if(j != selectedTab)
					SubScrollViews[j].SetActive(false);
			}
		}
	}

	/// <summary>
	/// itemName is both the dictionary key for the current tab and, with parentName, the Resources
	/// path parentName/itemName. An unlocked item is applied at once, except a ring, which waits
	/// for FingerListner. A locked item fills InAppPurchases with the item, its display name and a
	/// sprite name made from a per-tab prefix plus itemName, then pushes WatchVideoPopUp. A tab
	/// value outside 0 to 3 does nothing.
	/// </summary>
	public void OnItemClicked(string itemName , string parentName)
	{
		if(!ChartboostSDK.Chartboost.isImpressionVisible())
		{
			if(selectedTab == 0)
			{
				if(!Singleton<GameManager>.Instance.nailsDictionary[itemName].isLocked)
				{
					// The shape texture is used as the clip texture on the paint panel and on the
					// five nail panels, so they all clip to the same shape.
					Texture2D tempTex = Resources.Load<Texture2D>(parentName+"/"+itemName);

					paintNailPanel.clipTexture = tempTex;

					for(int j=0;j<5;j++)
					{
						nailContainer[j].parent.GetComponent<UIPanel>().clipTexture = tempTex;
					}
				}
				else
				{
					Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.nailsDictionary[itemName];
					Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.nailsDictionary[itemName].itemName;
					Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName = "Nail-shape-"+itemName;
					GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
				}
			}
			else if(selectedTab == 2)
			{
				if(!Singleton<GameManager>.Instance.RingsDictionary[itemName].isLocked)
				{
					// Nothing is applied yet: guid is shown to wait for a finger tap, and
					// FingerListner reads the two stored names.
					guid.SetActive(true);
					ringItemName = itemName;
					ringParentName = parentName;
				}
				else
				{
					Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.RingsDictionary[itemName];
					Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.RingsDictionary[itemName].itemName;
					Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName = "Ring-"+itemName;
					GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
				}
			}
			else
			{
				if(selectedTab == 1)
				{
					if(!Singleton<GameManager>.Instance.skinShadesDictionary[itemName].isLocked)
					{
						// screenTextures[1] takes the skin. Its texture name is saved in
						// handimagename, which IsolatedFingerPanel.Start uses to load the matching
						// image from Fingers/.
						screenTextures[selectedTab].mainTexture  = Resources.Load<Texture> (parentName +"/"+ itemName);
						Singleton<GameManager>.Instance.handimagename = screenTextures[selectedTab].mainTexture.name;
					}
					else
					{
						Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.skinShadesDictionary[itemName];
						Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.skinShadesDictionary[itemName].itemName;
						Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName = "Hand-"+itemName;
						GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
					}
				}
				if(selectedTab == 3)
				{
					if(!Singleton<GameManager>.Instance.backgroundsDictionary[itemName].isLocked)
					{
						// Backgrounds go to screenTextures[0], not to the tab's own index.
						screenTextures[0].mainTexture  = Resources.Load<Texture> (parentName +"/"+ itemName);
					}
					else
					{
						Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.backgroundsDictionary[itemName];
						Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.backgroundsDictionary[itemName].itemName;
						Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName = "Background-"+itemName;
						GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Expects a numeric finger index. It uses the ring names saved by the last unlocked ring
	/// click, so tapping a second finger puts the same ring there too.
	/// </summary>
	public void FingerListner (string fingerName)
	{
		guid.SetActive(false);
		fingerNumber = int.Parse(fingerName);
		
		fingerContainer[fingerNumber].mainTexture = Resources.Load<Texture> ( ringParentName +"/"+ ringItemName);
	}
	
	/// <summary>
	/// previousTappedNail chooses which slot PlaceDecoratedNails(true) later writes.
	/// </summary>
	public void SetNailNumber(string nailNumber)
	{
		Singleton<GameManager>.Instance.previousTappedNail = int.Parse (nailNumber);
		nailsGuid.SetActive (false);	
	}
	
	/// <summary>
	/// nailObject is the nail index as text, and i indexes PattrenTexture and gemParent. The
	/// current pattern is saved as unDecoratedPattren before ApplyPattren is sent, because that
	/// handler copies unDecoratedPattren onto the finger scene's pattern.
	/// </summary>
	public void NailListner (string nailObject, UITexture nailTex)
	{
		int i = int.Parse(nailObject);

		Singleton<GameManager>.Instance.unDecoratedPattren = PattrenTexture[i].mainTexture;

		isolatedFingerScene.SetActive (true);
		isolatedFingerScene.GetComponent<UIPanel> ().alpha = 0;
		// Fades the finger scene in from alpha 0 to 1 over one second.
		TweenAlpha.Begin (isolatedFingerScene, 1.0f, 1);
		CompletePanelThings.SetActive (false);
		// If nail i already has a gem container, it is handed to the finger scene through
		// ChangeGemContainerParent so its gems can be edited there. A nail without gems sends
		// nothing.
		if(gemParent[i].transform.childCount>0)
		{
			isolatedFingerScene.SendMessage("ChangeGemContainerParent", gemParent[i].transform.GetChild(0));
		}
		nailPainter.AssignNailTexture (nailTex.mainTexture);
		SetNailNumber (nailObject);
		isolatedFingerScene.SendMessage("ApplyPattren");
		GoogleAnalytics.LogScreenView ("NailPaintPanel");
	}
	
	/// <summary>
	/// Reached by SendMessage from IsolatedFingerPanel.ApplyOnOne (true) and ApplyDecoration
	/// (false), after they set decoratedNail, decoratedPattren and decoratedGems in GameManager.
	/// With paintOne, only slot previousTappedNail changes; otherwise all five slots get the same
	/// decoration.
	/// </summary>
	public void PlaceDecoratedNails(bool paintOne)
	{
		isolatedFingerScene.SetActive (false);
		CompletePanelThings.SetActive (true);
		if(paintOne)
		{
			NailTexture[Singleton<GameManager>.Instance.previousTappedNail].mainTexture = null;
			// The painted texture is duplicated with Instantiate so the slot keeps its own copy.
			// Clearing decoratedNail afterwards and unloading unused assets then frees assets that
			// nothing references any more.
			NailTexture[Singleton<GameManager>.Instance.previousTappedNail].mainTexture= UnityEngine.Object.Instantiate(Singleton<GameManager>.Instance.decoratedNail.mainTexture) as Texture;

			Singleton<GameManager>.Instance.decoratedNail.mainTexture = null;
			Resources.UnloadUnusedAssets ();
			System.GC.Collect();

			if(Singleton<GameManager>.Instance.decoratedPattren.mainTexture!=null)
			{
				PattrenTexture[Singleton<GameManager>.Instance.previousTappedNail].mainTexture = null;
				// The pattern is assigned by reference, not copied.
				PattrenTexture[Singleton<GameManager>.Instance.previousTappedNail].mainTexture = Singleton<GameManager>.Instance.decoratedPattren.mainTexture;
				Singleton<GameManager>.Instance.decoratedPattren.mainTexture = null;
				Resources.UnloadUnusedAssets ();
				System.GC.Collect();
			}
			if(Singleton<GameManager>.Instance.decoratedGems!=null)
			{
				// The single gem container itself moves under the nail's gem parent. Its scale
				// depends on the slot: 0.1 for nail 0, 0.25 for nail 4 and 0.15 for nails 1 to 3.
				// For example, previousTappedNail 4 gives a localScale of (0.25, 0.25, 0.25).
				Singleton<GameManager>.Instance.decoratedGems.parent = gemParent[Singleton<GameManager>.Instance.previousTappedNail].transform;
				if(Singleton<GameManager>.Instance.previousTappedNail == 0)
				{
					Singleton<GameManager>.Instance.decoratedGems.localScale = Vector3.one * 0.1f;
				}
				else if(Singleton<GameManager>.Instance.previousTappedNail == 4)
				{
					Singleton<GameManager>.Instance.decoratedGems.localScale = Vector3.one * 0.25f;
				}
				else
				{
					Singleton<GameManager>.Instance.decoratedGems.localScale = Vector3.one * 0.15f;
				}

				Singleton<GameManager>.Instance.decoratedGems.localPosition = Vector3.zero;
				Singleton<GameManager>.Instance.decoratedGems.localRotation = Quaternion.identity;
			}
		}
		else
		{
			for (int i = 0; i < 5; i++) {
				NailTexture[i].mainTexture = null;
				System.GC.Collect();
				NailTexture[i].mainTexture= UnityEngine.Object.Instantiate(Singleton<GameManager>.Instance.decoratedNail.mainTexture) as Texture;

				if(Singleton<GameManager>.Instance.decoratedPattren.mainTexture!=null)
				{
					PattrenTexture[i].mainTexture = null;
					System.GC.Collect();
					PattrenTexture[i].mainTexture = Singleton<GameManager>.Instance.decoratedPattren.mainTexture;
				}
				if(Singleton<GameManager>.Instance.decoratedGems!=null)
				{
					// Old gems on each nail are removed first, so applying to all nails replaces
					// gems rather than stacking them. Each nail then gets its own clone named
					// GemContainer, scaled by the same 0.1 / 0.25 / 0.15 rule as the single-nail
					// branch.
					NGUITools.DestroyChildren (gemParent[i].transform);

					GameObject newObj = NGUITools.AddChild(gemParent[i],Singleton<GameManager>.Instance.decoratedGems.gameObject);
					newObj.name = "GemContainer";
					if( i == 0)
					{
						newObj.transform.localScale = Vector3.one * 0.1f;
					}
					else if(i == 4)
					{
						newObj.transform.localScale = Vector3.one * 0.25f;
					}
					else
					{
						newObj.transform.localScale = Vector3.one * 0.15f;
					}
					
					newObj.transform.localPosition = Vector3.zero;
					newObj.transform.localRotation = Quaternion.identity;
				}
			}


			// The source container is destroyed only after all five clones exist, since AddChild
			// clones from it in each pass.
			UnityEngine.Object.DestroyImmediate(Singleton<GameManager>.Instance.decoratedGems.gameObject);

			Singleton<GameManager>.Instance.decoratedNail.mainTexture = null;
			Singleton<GameManager>.Instance.decoratedPattren.mainTexture = null;

		}
	}
	
	/// <summary>
	/// Clears ring textures on all five fingers.
	/// </summary>
	public void RemoveRings(){
		for(int i = 0; i < 5; i++)
		{
			fingerContainer[i].mainTexture = null;
		}
	}

	/// <summary>
	/// Unloads unused assets, then pops the navigation stack back to MainMenu.
	/// </summary>
	public void OnClickHomeButton()
	{
		if(!ChartboostSDK.Chartboost.isImpressionVisible())
		{
			Resources.UnloadUnusedAssets ();
			GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.MainMenu);
		}
	}
	
	/// <summary>
	/// Ends decoration: hides the editing items, logs the final screen, plays particles, shows
	/// photoPanel and a GAMEOVER-loop ad, then sets firstSessionPlayed.
	/// </summary>
	public void OnNextButtonClicked()
	{
		if(!ChartboostSDK.Chartboost.isImpressionVisible())
		{
			for (int i = 0; i < itemsToTurnOff.Length; i++) {
				itemsToTurnOff[i].SetActive(false);
			}
			GoogleAnalytics.LogScreenView ("FinalScreenPanel");
			EmitShineParticles.Instance.EmitTheParticles ();
			photoPanel.SetActive (true);
			ShowAd ();
			AdvertisementManager.Instance.firstSessionPlayed = true;
		}
	}

	void ShowAd ()
	{
		AdvertisementManager.Instance.ShowAd (eAdsLoop.GAMEOVER);
	}

	/// <summary>
	/// Pops back to the HandWashPanel state; unlike the other buttons, this one has no Chartboost
	/// guard.
	/// </summary>
	public void OnReplayClicked()
	{
		GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.HandWashPanel);
	}

	/// <summary>
	/// Shares a screenshot with a fixed message through NativeShare.
	/// </summary>
	void OnShareButtonClicked ()
	{
		if(!ChartboostSDK.Chartboost.isImpressionVisible())
		{
			NativeShare.Instance.ShareScreenshotWithText ("Hi, Check out my Princess Nail Salon");
		}
	}
}
