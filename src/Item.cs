/// <summary>
/// An entry of a GameManager dictionary.
/// </summary>
public class Item
{
	public string itemName;
	public bool isLocked;
}
