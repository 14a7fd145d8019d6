/*
 * Holds per-run state for the action phase. On Awake it registers itself in Game.Roots, caches
 * sibling components, resets the score and both time-scale layers, and subscribes to the
 * enemy-killed and game-over events. Each counted kill adds the enemy's points and raises the
 * stored best score at once. At game over the final score is tracked as a max score when it equals
 * the best.
 */
using UnityEngine;


public class ActionRoot : RootBase
{
	[HideInInspector]
	public ActionData Data;

	[HideInInspector]
	public KittyController Kitty;
	[HideInInspector]
	public int Score;

	[HideInInspector]
	public MonstersSpawner SpawnManager;

	[HideInInspector]
	public DebugSettings DebugSettings;

	[HideInInspector]
	public ActionUIHandler ActionUI;

	[HideInInspector]
	public BackgroundController BackController;

	void Awake()
	{
		base.Awake();
		
		Game.Roots.ActionRoot = this;
		Data = GetComponent<ActionData>();
		DebugSettings = GetComponent<DebugSettings>();
		SpawnManager = GetComponent<MonstersSpawner>();
		ActionUI = GetComponentInChildren<ActionUIHandler>();

		Score = 0;

		Game.TimeScale.SetScale(TimeScaleLayer.Common, 1, 0);
		Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 1, 0);
		Game.Events.ActionStarted.Invoke();

		Game.Events.EnemyKilled.Listen(OnBlobKilled);
		Game.Events.ActionGameOver.Listen(OnGameOver);

        Game.Tracking.ActionPhaseStarted.Send();
	}

    public override void Unload ()
	{
        Game.Roots.ActionRoot = null;
		base.Unload();
    }

	void OnBlobKilled(AEnemy enemy, bool ingnoreScore = false)
	{
		if (enemy == null || enemy.EnemyData == null)
		{
			return;
		}

		if (ingnoreScore) { return; }

		Score += enemy.KillingPoins;

		// The best score is raised during play, so OnGameOver can use equality: with a best of 40
		// and a run ending at 55, both end at 55.
		if (Score > Game.Settings.BestScore)
		{
			Game.Settings.BestScore = Score;
		}
	}

	void OnGameOver()
	{
       if (Score == Game.Settings.BestScore) {
            Game.Tracking.MaxScore.Send(Score);
        }
        else {
            Game.Tracking.Score.Send(Score);
        }
	}
}
