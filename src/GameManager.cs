/*
 * Builds the seven item dictionaries and the 32 polish colours as soon as the component is
 * created, and holds the values that the panels read and write between each other.
 * SetNailPolishColor and SetBrushSize reach the painter through the HandDecorationPanel found at
 * call time, so they need that panel active in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the items of every grid, the polish colours, and what the panels hand over to each other.
/// </summary>
public class GameManager : MonoBehaviour
{
	public Dictionary<string, Item> nailcolorDictionary = Items ("Polish", 32, 3);
	public Dictionary<string, Item> pattrenDictionary = Items ("Pattern", 3, 1);
	public Dictionary<string, Item> gemsDictionary = Items ("Gem", 3, 1);
	public Dictionary<string, Item> nailsDictionary = Items ("Nail shape", 3, 1);
	public Dictionary<string, Item> skinShadesDictionary = Items ("Skin", 3, 1);
	public Dictionary<string, Item> RingsDictionary = Items ("Ring", 3, 1);
	public Dictionary<string, Item> backgroundsDictionary = Items ("Background", 3, 1);

	public Color[] nailPolishColors = PolishColors ();
	unitycoder_MobilePaint.MobilePaint mobilePaint { get { return FindObjectOfType<HandDecorationPanel> ().nailPainter; } }
	public string moreAppsUrl;

	public int washingTableSequence;
	public string handimagename = "0";
	public GameObject currentlyClickedGem;
	public Texture unDecoratedPattren;
	public UITexture decoratedNail, decoratedPattren;
	public Transform decoratedGems;
	public int previousTappedNail;

	/// <summary>
	/// Keys "0" to count - 1 in grid order; the last few are locked.
	/// </summary>
	static Dictionary<string, Item> Items(string name, int count, int locked)
	{
		Dictionary<string, Item> items = new Dictionary<string, Item> ();
		for(int i = 0; i < count; i++)
		{
			// With count 3 and locked 1, keys "0" and "1" stay unlocked and "2" is locked, since
			// only i = 2 meets i >= 2; names count from 1, as "Ring 3".
			items.Add (i.ToString (), new Item { itemName = name + " " + (i + 1), isLocked = i >= count - locked });
		}
		return items;
	}

	static Color[] PolishColors()
	{
		Color[] colors = new Color[32];
		for(int i = 0; i < colors.Length; i++)
		{
			// Red falls from 1 towards 0.5, green cycles 0, 0.25, 0.5, 0.75, and blue rises from 0
			// to 1; index 31 gives (0.5, 0.75, 1).
			colors[i] = new Color (1f - i / 62f, i % 4 / 4f, i / 31f);
		}
		return colors;
	}

	public void SetNailPolishColor(int index)
	{
		mobilePaint.paintColor = nailPolishColors[index];
	}

	public void SetBrushSize(int size)
	{
		mobilePaint.brushSize = size;
	}

	public void ShowMoreApps()
	{
		Application.OpenURL (moreAppsUrl);
	}
}
