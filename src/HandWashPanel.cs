/*
 * Runs the hand-washing step. Table items are enabled one at a time following
 * GameManager.washingTableSequence, and the button to the decoration screen appears when the
 * sequence reaches 4. Start resets the sequence to 0, so each visit begins with the first item.
 * Tapping a table item shows the matching screen item.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class specifies what happens when a user clicks on the Hand Wash Menu.
/// </summary>
public class HandWashPanel: BasePanel
{
	public GameObject[] screenItems;
	public GameObject[] tableItems;
	public GameObject nextButton;

	private void Start()
	{
		AdvertisementManager.Instance.ShowBannerAd();
		GoogleAnalytics.LogScreenView ("HandWashScene");
		Singleton<GameManager>.Instance.washingTableSequence = 0; 
		EnableNextItem ();
		Resources.UnloadUnusedAssets ();
		ShowAd ();
	}

	void ShowAd ()
	{
		AdvertisementManager.Instance.ShowAd (eAdsLoop.MAINMENU);	
	}
	
	public void TableItemListner (string name)
	{
		int tempIndex = int.Parse (name);
		screenItems [tempIndex].SetActive (true);
	}

	public void NextButton()
	{
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.HandDecorationPanel);
	}

	public void EnableNextItem()
	{
		EnableItem (Singleton<GameManager>.Instance.washingTableSequence);
	}

	/// <summary>
	/// For example, sequence 2 disables every table button and its tween, then enables only
	/// tableItems[2]. At 4, only item 3 is switched off and nextButton is shown.
	/// </summary>
	void EnableItem(int itemIndexToOn)
	{
		if(Singleton<GameManager>.Instance.washingTableSequence == 4)
		{
			tableItems[3].GetComponent<UIButton> ().isEnabled = false;
			tableItems[3].GetComponent<TweenScale> ().enabled = false;
			nextButton.SetActive(true);
		}
		else
		{
			foreach(GameObject go in tableItems)
			{
				go.GetComponent<UIButton>().isEnabled = false;
				go.GetComponent<TweenScale>().enabled = false;
			}

			tableItems[itemIndexToOn].GetComponent<UIButton>().isEnabled = true;
			tableItems[itemIndexToOn].GetComponent<TweenScale>().enabled = true;
		}
	}
}
