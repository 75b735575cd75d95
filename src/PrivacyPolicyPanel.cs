using UnityEngine;

/// <summary>
/// Class specifies what happens when a user clicks on the Privacy Policy Panel.
/// </summary>
public class PrivacyPolicyPanel: BasePanel 
{
	void Start()
	{
	}

	/// <summary>
	/// Plays the click sound, then closes this panel.
	/// </summary>
	public void OnOkButtonClicked()
	{
		SoundManager.Instance.PlayButtonClickSound ();
		GameNavigationController.Instance.PopMenu ();
	}
}
