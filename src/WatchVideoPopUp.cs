using UnityEngine;

/// <summary>
/// The unlock popup: a locked item is unlocked only when its rewarded video completes.
/// </summary>
public class WatchVideoPopUp : BasePanel
{
	public UILabel itemText;
	public UISprite itemSprite;

	void OnEnable()
	{
		itemText.text = Singleton<InAppPurchases>.Instance.itemToUnlockText;
		itemSprite.spriteName = Singleton<InAppPurchases>.Instance.itemToUnlockSpriteName;
	}

	public void OnWatchButtonClicked()
	{
		AdvertisementManager.Instance.ShowRewardedVideo (OnVideoCompleted);
	}

	/// <summary>
	/// The finger scene refreshes in its own OnEnable when the pop shows it again.
	/// </summary>
	void OnVideoCompleted()
	{
		Singleton<InAppPurchases>.Instance.itemToUnlock.isLocked = false;
		GameNavigationController.Instance.PopMenu ();
		FindObjectOfType<HandDecorationPanel> ().InitializeItems ();
	}

	public void OnCloseButtonClicked()
	{
		GameNavigationController.Instance.PopMenu ();
	}
}
