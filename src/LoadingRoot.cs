/*
 * Loading screen root: it registers itself, shows the Chinese or English logo for the current
 * language, announces game start and switches to the menu after gameLogoDelay seconds.
 */
using UnityEngine;

using UnityEngine.UI;

public class LoadingRoot : RootBase
{

	[SerializeField] float gameLogoDelay;
	[SerializeField] Image EngLogo;
	[SerializeField] Image CnLogo;

	void Awake()
	{
		base.Awake();
		Game.Roots.LoadingRoot = this;
		CnLogo.gameObject.SetActive(Game.Settings.Language == LanguageKind.Chinese);
		EngLogo.gameObject.SetActive(Game.Settings.Language != LanguageKind.Chinese);
		Game.TimerManager.Start(gameLogoDelay, GoToMenu);

		Game.Events.GameStarted.Invoke();
	}
	
	void GoToMenu()
	{
		Game.StateManager.SetState(GameState.Menu);
	}

	public override void Unload ()
	{
        Game.Roots.LoadingRoot = null;
		base.Unload();
	}
}
