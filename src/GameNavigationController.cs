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
	/// One panel object for each GameState, in the enumeration's order.
	/// </summary>
	public GameObject[] panels;
	Stack<GameState> states = new Stack<GameState>();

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
			panels[(int)states.Peek()].SetActive(false);
		}
		states.Push (state);
		panels[(int)state].SetActive(true);
	}

	public void PopMenu()
	{
		panels[(int)states.Pop()].SetActive(false);
		panels[(int)states.Peek()].SetActive(true);
	}

	public void PopMenuToState(GameState state)
	{
		while(states.Peek() != state)
		{
			PopMenu ();
		}
	}
}
