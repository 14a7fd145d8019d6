using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's events, reached through Game.Events.
/// </summary>
public class Events
{
    public readonly Signal GameStarted = new Signal();
    public readonly Signal GameClosed = new Signal();
    public readonly Signal ActionStarted = new Signal();
    public readonly Signal ActionGameOver = new Signal();
    public readonly Signal ActionResume = new Signal();
    public readonly Signal KittyActiveOrRevived = new Signal();
    public readonly Signal KittyRevived = new Signal();
    public readonly Signal KittyWasDamaged = new Signal();
    public readonly Signal KittyShooted = new Signal();
    public readonly Signal NextBattleStarted = new Signal();
    public readonly Signal TimeForRateUsPopup = new Signal();

    /// <summary>
    /// The killed enemy and whether its score is ignored.
    /// </summary>
    public readonly Signal<AEnemy, bool> EnemyKilled = new Signal<AEnemy, bool>();

    /// <summary>
    /// The enemies of the combo and whether its text is shown.
    /// </summary>
    public readonly Signal<List<ComboData>, bool> Combo = new Signal<List<ComboData>, bool>();

    public readonly Signal<int> ColaAmountChanged = new Signal<int>();
    public readonly Signal<int> BestScoreChanged = new Signal<int>();
    public readonly Signal<LanguageKind> LanguageChanged = new Signal<LanguageKind>();
    public readonly Signal<e_WarningID> ShowWarning = new Signal<e_WarningID>();
    public readonly Signal<TutorialStepContent> ShowTutorialStep = new Signal<TutorialStepContent>();

    /// <summary>
    /// The instance of the tutorial step that ended.
    /// </summary>
    public readonly Signal<GameObject> EndTutorialStep = new Signal<GameObject>();
}
