/*
 * Runs the single-finger editor opened from HandDecorationPanel.NailListner. It has four tabs:
 * polish colours in a normal and a reversed grid, gems and patterns. Each tab toggles the
 * MobilePaint object and the gem panning object and sets the polish colour and brush size through
 * GameManager. Gems are added under the first child of gemContainerParent, and
 * GameManager.currentlyClickedGem tracks the selected gem for preview and deletion. ApplyOnOne and
 * ApplyDecoration hand the nail texture, pattern and gem container to GameManager and message
 * HandDecorationPanel to place them.
 */
using UnityEngine;

/// <summary>
/// Class specifies what happens when a user clicks on the Isolated Finger Scene
/// </summary>
public class IsolatedFingerPanel : BasePanel
{
	public GameObject[] nailsColorInGrid,nailsColorInGridReversed, patternsInGrid, gemsInGrid;
	public GameObject[] SubScrollViews;
	public UITexture fingerTexture;
	public UITexture[] screenTextures;
	int selectedTab;

	public GameObject gem;
	GameObject gemCreated;
	public UITexture preview;
	public GameObject panningObject;
	public UITexture nailPanelTexture, Pattren;
	public GameObject mobilepaint, gemContainerParent;
	public GameObject NextButton;

	public GameObject currentPanel, handDecorationPanel,handGesture;
	
	private void Start()
	{
		// handimagename comes from the skin chosen in HandDecorationPanel, so the finger matches
		// the hand.
		fingerTexture.mainTexture = Resources.Load<Texture> ("Fingers/" + Singleton<GameManager>.Instance.handimagename);
		Invoke("DisableMobilePaint", 0.3f);
	}

	/// <summary>
	/// The grid overlays are refreshed each time the panel is enabled, and the hand gesture stays
	/// hidden until a colour is picked.
	/// </summary>
	private void OnEnable()
	{
		InitializeNailsColorArray();
		InitializePattrensArray();
		InitializeGemsArray();
		handGesture.SetActive (false);
	}

	public void InitializeItems()
	{
		InitializeNailsColorArray();
		InitializePattrensArray();
		InitializeGemsArray();
	}
	
	private void DisableMobilePaint()
	{
		mobilepaint.SetActive(false);
	}
	
	/// <summary>
	/// Uses the same counter pairing as the other grids, updating the normal and reversed colour
	/// grids at the same index. Both grids must hold at least as many cells as there are colour
	/// keys.
	/// </summary>
	public void InitializeNailsColorArray()
	{
		int counter = 0;
		foreach (string item in Singleton<GameManager>.Instance.nailcolorDictionary.Keys) {
			if(!Singleton<GameManager>.Instance.nailcolorDictionary[item].isLocked)
			{
				nailsColorInGrid[counter].transform.GetChild(0).gameObject.SetActive(false);
				nailsColorInGridReversed[counter].transform.GetChild(0).gameObject.SetActive(false);
			}
			
			
			counter++;
		}	
	}
	
	public void InitializePattrensArray()
	{
		int tempCounter = 0;
		foreach (var item in Singleton<GameManager>.Instance.pattrenDictionary.Keys) {
			if(!Singleton<GameManager>.Instance.pattrenDictionary[item].isLocked)
			{
				patternsInGrid[tempCounter].transform.GetChild(0).gameObject.SetActive(false);
			}
			
			tempCounter++;
		}
	}

	public void InitializeGemsArray()
	{
		int tempCounter = 0;
		foreach (var item in Singleton<GameManager>.Instance.gemsDictionary.Keys) {
			if(!Singleton<GameManager>.Instance.gemsDictionary[item].isLocked)
			{
				gemsInGrid[tempCounter].transform.GetChild(0).gameObject.SetActive(false);
			}
			
			tempCounter++;
		}
	}

	public void TableItemListner (string name)
	{
		selectedTab = int.Parse (name);
		// Tabs map to views out of order: tab 0 shows view 0, tab 1 view 3, tab 2 view 1 and tab 3
		// view 2. Tabs 0 and 1 turn painting on, tab 2 turns gem panning on and tab 3 turns both
		// off. Any other value changes nothing.
		if(selectedTab == 0 || selectedTab == 1)
		{
			mobilepaint.SetActive (true);
			panningObject.SetActive (false);
		}
		else if(selectedTab ==  2)
		{
			mobilepaint.SetActive (false);
			panningObject.SetActive (true);
		}
		else if(selectedTab ==  3)
		{
			mobilepaint.SetActive (false);
			panningObject.SetActive (false);
		}
		
		if(selectedTab == 0)
		{
			Singleton<GameManager>.Instance.SetNailPolishColor(0);
			SubScrollViews [0].SetActive (true);
			SubScrollViews [1].SetActive (false);
			SubScrollViews [2].SetActive (false);
			SubScrollViews [3].SetActive (false);
			Singleton<GameManager>.Instance.SetBrushSize(55);
		}
		else if(selectedTab == 1)
		{
			Singleton<GameManager>.Instance.SetNailPolishColor(31);
			SubScrollViews [0].SetActive (false);
			SubScrollViews [1].SetActive (false);
			SubScrollViews [2].SetActive (false);
			SubScrollViews [3].SetActive (true);
			Singleton<GameManager>.Instance.SetBrushSize(20);
		}
		else if(selectedTab == 2)
		{
			SubScrollViews [0].SetActive (false);
			SubScrollViews [1].SetActive (true);
			SubScrollViews [2].SetActive (false);
			SubScrollViews [3].SetActive (false);
		}
		else if(selectedTab == 3)
		{
			SubScrollViews [0].SetActive (false);
			SubScrollViews [1].SetActive (false);
			SubScrollViews [2].SetActive (true);
			SubScrollViews [3].SetActive (false);
		}
	}

	public void OnItemClicked(UISprite itemClicked , string parentName)
	{
		// The clicked object's name is the dictionary key; on the two colour tabs it must also
		// parse as an integer.
		string tempName = itemClicked.gameObject.name;
		if(selectedTab == 0)
		{
			if(!Singleton<GameManager>.Instance.nailcolorDictionary[tempName].isLocked)
			{
				panningObject.SetActive (false);
				int number = int.Parse(tempName);


				Singleton<GameManager>.Instance.SetNailPolishColor(number);
				handGesture.SetActive (true);
			}
			else
			{
				Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.nailcolorDictionary[tempName];
				Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.nailcolorDictionary[tempName].itemName;
				Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName = itemClicked.spriteName;
				GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
			}
		}
		else if(selectedTab == 1)
		{
			if(!Singleton<GameManager>.Instance.nailcolorDictionary[tempName].isLocked)
			{
				panningObject.SetActive (false);
				int number = int.Parse(tempName);
				// The reversed grid counts from the other end: item 5 sets colour 26, and item 0
				// sets colour 31.
				Singleton<GameManager>.Instance.SetNailPolishColor(31 - number);
				handGesture.SetActive (true);
			}
			else
			{
				Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.nailcolorDictionary[tempName];
				Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.nailcolorDictionary[tempName].itemName;
				Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName = itemClicked.spriteName;
				GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
			}
		}
		else if(selectedTab == 2)
		{
			if(!Singleton<GameManager>.Instance.gemsDictionary[tempName].isLocked)
			{
				panningObject.SetActive (true);

				// A gem is added only when a container exists under gemContainerParent; without
				// one, the click only enables panning.
				if(gemContainerParent.transform.childCount>0)
				{
					gemCreated = NGUITools.AddChild(gemContainerParent.transform.GetChild(0).gameObject,gem);
					gemCreated.SetActive(true);
					gemCreated.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>(parentName +"/"+ tempName);
					
					Singleton<GameManager>.Instance.currentlyClickedGem = gemCreated;
					// The preview loads the gem image of the same texture name from Gems/.
					preview.mainTexture = Resources.Load<Texture>("Gems/"+Singleton<GameManager>.Instance.currentlyClickedGem.GetComponent<UITexture>().mainTexture.name);
				}
			}
			else
			{
				Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.gemsDictionary[tempName];
				Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.gemsDictionary[tempName].itemName;
				Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName = itemClicked.spriteName;
				GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
			}
		}
		else if(selectedTab == 3)
		{
			if(!Singleton<GameManager>.Instance.pattrenDictionary[tempName].isLocked)
			{
				panningObject.SetActive (false);
				screenTextures[0].mainTexture = Resources.Load<Texture>(parentName +"/"+ tempName);
			}
			else
			{
				Singleton<InAppPurchases>.Instance.itemToUnlock = Singleton<GameManager>.Instance.pattrenDictionary[tempName];
				Singleton<InAppPurchases>.Instance.itemToUnlockText = Singleton<GameManager>.Instance.pattrenDictionary[tempName].itemName;
				Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName = itemClicked.spriteName;
				GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.WatchVideoPopUp);
			}
		}
	}

	public void OngemClicked(GameObject clickedGem)
	{
		panningObject.SetActive (true);
		Singleton<GameManager>.Instance.currentlyClickedGem = clickedGem;
		preview.mainTexture = Resources.Load<Texture> ("Gems/" + Singleton<GameManager>.Instance.currentlyClickedGem.GetComponent<UITexture>().mainTexture.name);
	}

	public void OnDeleteclicked()
	{

		// Requires a container that holds at least one gem. DestroyImmediate removes the child at
		// once, so the following childCount already excludes it. For example, if the current gem
		// is one of three in the container, two remain and the one at index 1 becomes current.
		if(gemContainerParent.transform.childCount > 0 && gemContainerParent.transform.GetChild(0).childCount >= 1)
		{
			Debug.Log("gemsdelete function");

			GameObject.DestroyImmediate(Singleton<GameManager>.Instance.currentlyClickedGem);

			if(gemContainerParent.transform.GetChild(0).childCount-1 > -1)
			{
				int lastGemIndex = gemContainerParent.transform.GetChild(0).childCount - 1;
				Singleton<GameManager>.Instance.currentlyClickedGem = gemContainerParent.transform.GetChild(0).GetChild(lastGemIndex).gameObject;
				preview.mainTexture = Resources.Load<Texture> ("Gems/" + Singleton<GameManager>.Instance.currentlyClickedGem.GetComponent<UITexture>().mainTexture.name);
			}
			else
			{
				preview.mainTexture = Resources.Load<Texture> ("Gems/");
			}
		}
	}

	public void ApplyPattren()
	{
		Pattren.mainTexture = Singleton<GameManager>.Instance.unDecoratedPattren;
	}
	
	/// <summary>
	/// Stores the nail texture, pattern and first gem container in GameManager before sending
	/// PlaceDecoratedNails(false), which reads them to decorate all five nails. This needs at least
	/// one child under gemContainerParent.
	/// </summary>
	public void ApplyDecoration()
	{
		GoogleAnalytics.LogScreenView ("HandDecorationPanel");
		Singleton<GameManager>.Instance.decoratedNail = nailPanelTexture;
		Singleton<GameManager>.Instance.decoratedPattren = Pattren;
		Singleton<GameManager>.Instance.decoratedGems = gemContainerParent.transform.GetChild(0);
		NextButton.SetActive(true);
		handDecorationPanel.SetActive (true);
		handDecorationPanel.transform.parent.SendMessage("PlaceDecoratedNails",false);
		currentPanel.SetActive (false);
	}
	
	/// <summary>
	/// Does the same hand-off as ApplyDecoration but for the tapped nail only, and fades the
	/// decoration panel in over one second.
	/// </summary>
	public void ApplyOnOne()
	{
		GoogleAnalytics.LogScreenView ("HandDecorationPanel");
		Singleton<GameManager>.Instance.decoratedNail = nailPanelTexture;
		Singleton<GameManager>.Instance.decoratedPattren = Pattren;
		Singleton<GameManager>.Instance.decoratedGems = gemContainerParent.transform.GetChild(0);
		NextButton.SetActive(true);
		handDecorationPanel.SetActive (true);
		handDecorationPanel.GetComponent<UIWidget> ().alpha = 0;
		TweenAlpha.Begin (handDecorationPanel, 1.0f, 1);
		handDecorationPanel.transform.parent.SendMessage("PlaceDecoratedNails",true);
		currentPanel.SetActive (false);
	}

	/// <summary>
	/// Receives a nail's gem container from HandDecorationPanel.NailListner and resets its local
	/// scale, position and rotation, undoing the 0.1 to 0.25 scale set in PlaceDecoratedNails. It
	/// then selects the last gem of the first container for the preview.
	/// </summary>
	public void ChangeGemContainerParent(Transform gemContainer)
	{
		gemContainer.parent = gemContainerParent.transform;

		gemContainer.localScale = Vector3.one;
		gemContainer.localPosition = Vector3.zero;
		gemContainer.localEulerAngles = Vector3.zero;
		if(gemContainerParent.transform.childCount>0 && gemContainerParent.transform.GetChild(0).childCount >= 1)
		{
			int lastGemIndex = gemContainerParent.transform.GetChild(0).childCount - 1;
			Singleton<GameManager>.Instance.currentlyClickedGem = gemContainerParent.transform.GetChild(0).GetChild(lastGemIndex).gameObject;
			preview.mainTexture = Resources.Load<Texture> ("Gems/" + Singleton<GameManager>.Instance.currentlyClickedGem.GetComponent<UITexture>().mainTexture.name);
		}
	}
	/// <summary>
	/// Clears the pattern layer that tab 3 sets.
	/// </summary>
	public void RemoveNailPattern()
	{
		screenTextures [0].mainTexture = null;
	}
}
