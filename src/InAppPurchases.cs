using UnityEngine;

/// <summary>
/// Holds the item that the unlock popup offers; the panels set it before they push the popup.
/// </summary>
public class InAppPurchases : MonoBehaviour
{
	public Item itemToUnlock;
	public string itemToUnlockText, itemToUnlockSpriteName;
}
