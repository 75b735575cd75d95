using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows one panel at a time and keeps a stack of the panels that were opened.
/// </summary>
public class GameNavigationController : MonoBehaviour
{
	public enum GameState { MainMenu, HandWashPanel, HandDecorationPanel, StorePanel, PrivacyPolicy, DailyBonusPopup, RateUsPopup, WatchVideoPopUp }

	public static GameNavigationController Instance;

	/// <summary>
	/// One panel prefab for each GameState, in the enumeration's order. Each push shows a fresh
	/// copy beside this object, so the panel starts anew; a pop destroys it.
	/// </summary>
	public GameObject[] panels;
	Stack<GameState> states = new Stack<GameState>();
	Stack<GameObject> shown = new Stack<GameObject>();

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		PushPanel (GameState.MainMenu);
	}

	public void PushPanel(GameState state)
	{
		if(states.Count > 0)
		{
			shown.Peek().SetActive(false);
		}
		states.Push (state);
		shown.Push (NGUITools.AddChild (transform.parent.gameObject, panels[(int)state]));
		shown.Peek().SetActive(true);
	}

	public void PopMenu()
	{
		states.Pop();
		DestroyImmediate (shown.Pop());
		shown.Peek().SetActive(true);
	}

	public void PopMenuToState(GameState state)
	{
		// The panels above are closed without being shown again, and the state is entered anew, so
		// its panel starts from the beginning.
		GameState closed;
		do
		{
			closed = states.Pop ();
			DestroyImmediate (shown.Pop ());
		} while(closed != state);
		PushPanel (state);
	}
}
