using UnityEngine.SceneManagement;

/// <summary>
/// Moves between the game states; each state is a scene of the same name.
/// </summary>
public class StateManager
{
    public readonly Signal<GameState> OnStateChanged = new Signal<GameState>();

    private readonly SwitchSceneScreen switchSceneScreen;

    public StateManager(SwitchSceneScreen switchSceneScreen)
    {
        this.switchSceneScreen = switchSceneScreen;
        CurrentState = GameState.Loading;
    }

    public GameState CurrentState { get; private set; }

    /// <summary>
    /// The root of the loaded scene, unloaded by the next change; set by RootBase.Awake.
    /// </summary>
    public RootBase CurrentRoot { get; set; }

    /// <summary>
    /// Nothing happens for the current state unless reloadSameState. With withSplash the change
    /// happens behind the switch screen, once it has faded in.
    /// </summary>
    public void SetState(GameState state, bool withSplash = false, bool reloadSameState = false)
    {
        if (state == CurrentState && !reloadSameState)
        {
            return;
        }

        if (withSplash)
        {
            switchSceneScreen.FadeIn(() =>
            {
                ChangeState(state);
                switchSceneScreen.FadeOut();
            });
            return;
        }

        ChangeState(state);
    }

    private void ChangeState(GameState state)
    {
        if (CurrentRoot != null)
        {
            CurrentRoot.Unload();
            CurrentRoot = null;
        }

        CurrentState = state;
        OnStateChanged.Invoke(state);
        Game.UiManager.Hide();
        SceneManager.LoadScene(state.ToString());
    }
}
