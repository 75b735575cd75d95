//---------------
// MainMenuPanel
//---------------
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Class specifies what happens when a user clicks on the Main Menu.
/// </summary>
public class MainMenuPanel : BasePanel 
{
	void Start()
	{
		// Hides the banner that HandWashPanel's Start shows.
		AdvertisementManager.Instance.HideBannerAd ();
		GoogleAnalytics.LogScreenView ("MainMenuScene");
	}
	
	private void Update()
	{

	}

	/// <summary>
	/// Starts play at the hand-wash step, whose NextButton later pushes HandDecorationPanel.
	/// </summary>
	public void PlayButton()
	{
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.HandWashPanel);
	}

	public void StoreButton()
	{
		GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.StorePanel);
	}

	public void OnPrivacyPolicyClicked()
	{
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.PrivacyPolicy);
	}

	/// <summary>
	/// Delegates the more-apps listing to GameManager.
	/// </summary>
	public void OnMoreGamesButtonClicked()
	{
		Singleton<GameManager>.Instance.ShowMoreApps ();
	}

	public void OnDailyBonusButtonClicked()
	{
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.DailyBonusPopup);
	}
	
	public void OnFeedbackButtonClicked()
	{
		GameNavigationController.Instance.PushPanel (GameNavigationController.GameState.RateUsPopup);
	}
}
