using UnityEngine;

/// <summary>
/// A hand-wash step's screen item. Done closes it and lets the next table item be used.
/// </summary>
public class HandWashScreenItem : MonoBehaviour
{
	public HandWashPanel handWashPanel;

	public void OnDoneClicked()
	{
		gameObject.SetActive (false);
		Singleton<GameManager>.Instance.washingTableSequence++;
		handWashPanel.EnableNextItem ();
	}
}
