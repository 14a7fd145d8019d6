/*
 * Switches looping background music on game events: the menu or action track on state changes, a
 * looping defeat track when the kitty is damaged, and the action track again on revive. Listeners
 * are registered in the constructor, so creating an instance is enough to start it working.
 */
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

public class MainMusicController
{
    private TimerManager.Timer timer;

    private const float DefaultMusicVolume = 0.65f;

    private const float MenuMusicVolume = 0.65f;
    private const float ActionMusicVolume = 0.65f;

    public MainMusicController()
    {
        Game.StateManager.OnStateChanged.Listen(OnGameStateChanged);

        Game.Events.KittyWasDamaged.Listen(OnKittyDamagedRoutines);
        Game.Events.KittyActiveOrRevived.Listen(OnKittyBackToLifeRoutines);
    }

    private void OnKittyDamagedRoutines()
    {
        // Stops every track before starting the defeat music so it does not play over the action
        // loop.
        Game.AudioManager.StopAllMusic();
        Game.AudioManager.PlayMusic(AudioId.DefeatMusic, MenuMusicVolume).loop = true;
    }

    private void OnKittyBackToLifeRoutines()
    {
        PlayActionMusic();
    }

    private void OnGameStateChanged(GameState newState)
    {
        Game.TimerManager.Stop(timer);
        // States other than Menu and Action leave the current music unchanged.
        switch (newState)
        {
            case GameState.Menu:
                PlayMenuMusic();
                break;
            case GameState.Action:
                PlayActionMusic();
                break;
        }
    }

    private void PlayActionMusic()
    {
        Game.AudioManager.PlayMusic(AudioId.Action_loopMusic, ActionMusicVolume).loop = true;
    }

    private void PlayMenuMusic()
    {
        Game.AudioManager.PlayMusic(AudioId.Menu_loopMusic, MenuMusicVolume).loop = true;
    }

    private void PlayLooped(AudioId id)
    {
        Game.AudioManager.PlayMusic(id).loop = true;
    }
}
