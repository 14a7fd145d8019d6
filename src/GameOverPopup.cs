/*
 * Game-over popup handlers: restart switches the state manager to Action, and going to the menu
 * switches it to Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameOverPopup : GenericPopup
{
	public override void Activate(object data)
	{
		base.Activate(data);
	}

	public void RestartGame()
	{ 
		Game.StateManager.SetState(GameState.Action, true, true);
	}

	public void GoToMenu()
	{
		Game.StateManager.SetState(GameState.Menu, true, false);
	}

}
