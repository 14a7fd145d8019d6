/*
 * Holds named analytics signals and manages the DevToDev session lifetime. Construction
 * initializes DevToDev, opens a session, reports a Unity Analytics game start and subscribes to
 * the game-closed event. On close, it reports the current game state through
 * GameStateWhenPlayerLeft and then ends the session. Because the constructor reads Game.Events,
 * that must exist before a TrackingManager is created.
 */
using UnityEngine.Analytics;

public class TrackingManager
{
    /// <summary>
    /// Each field's string is the event name passed to its signal, and typed signals carry a value
    /// of that type.
    /// </summary>
    public readonly TrackingSignal<int> MaxScore = new TrackingSignal<int>("MaxScore");
    public readonly TrackingSignal<int> Score = new TrackingSignal<int>("Score");
    public readonly TrackingSignal KittyColaEarned = new TrackingSignal("KittyColaEarned");
    public readonly TrackingSignal KittyColaSpent = new TrackingSignal("KittyColaSpent");

    public readonly TrackingSignal ReviveUsed = new TrackingSignal("ReviveUsed");
    public readonly TrackingSignal<AEnemy> BlobKiller = new TrackingSignal<AEnemy>("BlobKiller");
    public readonly TrackingSignal<int> WaveKiller = new TrackingSignal<int>("WaveKiller");
    public readonly TrackingSignal<int> BlockKiller = new TrackingSignal<int>("BlockKiller");
    public readonly TrackingSignal<int> TutorStepFinished = new TrackingSignal<int>("TutorStepFinished");
    public readonly TrackingSignal ActionPhaseStarted = new TrackingSignal("ActionPhaseStarted");
    public readonly TrackingSignal<GameState> GameStateWhenPlayerLeft = new TrackingSignal<GameState>("GameStateWhenPlayerLeft");
    public readonly TrackingSignal<int> ActionPhasesCountWhenPlayerLeft = new TrackingSignal<int>("ActionPhasesCountWhenPlayerLeft");
    public readonly TrackingSignal AdsWatched = new TrackingSignal("AdsWatched");
    public readonly TrackingSignal<bool> HasRenlaniaWhenDead = new TrackingSignal<bool>("HasRenlaniaWhenDead");
    public readonly TrackingSignal<int> ScoreWhenRevived = new TrackingSignal<int>("ScoreWhenRevived");
    public readonly TrackingSignal<int> WaveWhenRenlaniaSpent = new TrackingSignal<int>("WaveWhenRenlaniaSpent");
    public readonly TrackingSignal<int> Combo = new TrackingSignal<int>("Combo");

    public TrackingManager()
    {
        DevToDev.Analytics.Initialize("YOUR_APP_ID", "YOUR_SECRET_KEY");
        DevToDev.Analytics.StartSession();

        AnalyticsEvent.GameStart();

        Game.Events.GameClosed.Listen(OnGameClosed);
    }

    private void OnGameClosed()
    {
        // Reads and sends the state before EndSession so the report goes out while the session is
        // still open.
        GameStateWhenPlayerLeft.Send(Game.StateManager.CurrentState);
        DevToDev.Analytics.EndSession();
    }
}
