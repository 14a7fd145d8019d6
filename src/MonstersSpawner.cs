/*
 * Drives enemy spawning in the action game and keeps the list of live enemies. It walks an ordered
 * array of spawn blocks: StartBlock resets the step, RecursiveTimer spawns the current step's
 * wave, then rearms the timer with that step's Delay. OnBlockEnded then repeats the block or
 * advances, and stays on the last block once the array runs out. A debug mode instead spawns one
 * configured enemy on a repeating timer. Every timer runs on the Enemy time-scale layer, so game
 * over, resume, unload and destroy can pause, resume or stop them together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils.ExtensionMethods;
using UnityEngine;
using Random = UnityEngine.Random;

public class MonstersSpawner : ExtendedBehaviour
{
    /// <summary>
    /// show lets StartBlock raise the block's warning; ignore suppresses it, as when revive jumps
    /// back a few blocks.
    /// </summary>
    private enum NewBlockInfo {show,ignore};
    
    [SerializeField] private BoxCollider2D spawnPoint;
    public BoxCollider2D SpawnPoint => spawnPoint;
    
    [SerializeField] private SpawnBlockData[] blockDatas;
    /// <summary>
    /// Holds the single pending block timer. Each new one stops the previous, so only one step
    /// chain runs at a time.
    /// </summary>
    private TimerManager.Timer spawnTimer;
    /// <summary>
    /// Index into currentBlock.AllDatas of the step that runs next.
    /// </summary>
    private int currentStep;
    /// <summary>
    /// Number of times the current block has been repeated so far, compared with its RepeatCount in
    /// OnBlockEnded.
    /// </summary>
    private int currentRepeat;
    private SpawnBlockData currentBlock;
    private float timeScale;
    
    private List<AEnemy> activeEnemyList;
    
    /// <summary>
    /// Returns the live list itself, so changes made by callers affect the spawner.
    /// </summary>
    public List<AEnemy> EnemyList => activeEnemyList;
    public int GetActiveEnemiesAmout => EnemyList.Count;

    


    private void Awake()
    {
        activeEnemyList = new List<AEnemy>();
        timeScale = Game.TimeScale.GetScale(TimeScaleLayer.Common);
        Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 1, timeScale);
        // Enemies that die elsewhere leave activeEnemyList through this event.
        Game.Events.EnemyKilled.Listen(RemoveEnemy);
        Game.Events.ActionGameOver.Listen(OnGameOver);
        Game.Events.ActionResume.Listen(OnGameResume);
        Game.Events.KittyRevived.Listen(OnRevive);
    }

    

    void Start()
    {

        if (Game.Roots.ActionRoot.DebugSettings.DebugSpawn)
        {
            // In debug spawn currentBlock stays null, so the block logic never runs and OnRevive
            // returns early.
            spawnTimer = Game.TimerManager
                .Start(Game.Roots.ActionRoot.Data.EnemiesSpawnRate, () =>
                {
                    if (spawnTimer != null) SpawnEnemy(Game.Roots.ActionRoot.DebugSettings.SpawnedEnemy);
                }).SetRepeated(true).SetLayer(TimeScaleLayer.Enemy);
        }
        else
        {
            var isTutorial = false;
            
            var block = 1; //If first cycle is tutorial, skip this block. First block - tutorial
            // On first launch the run starts at block 0, and the tutorial flag is passed as
            // isNewGame so that block's warning is not raised.
            if (Game.Settings.IsFirstLaunch)
            {
                Debug.Log("First launch detected. Tutorial started.");
                block = 0;
                isTutorial = true;
            }

            if (Game.IsDebug)
            {
                if(Game.Roots.ActionRoot.DebugSettings.isCustomStartBlock)
                {
                    // An index past the end is clamped to the last block; for example, 12 with 10
                    // blocks gives block 9.
                    if(Game.Roots.ActionRoot.DebugSettings.StartingBlockIndex >= blockDatas.Length)
                    {
                        Debug.Log("Invalid Debug StartingBlockIndex setting. Requested " + Game.Roots.ActionRoot.DebugSettings.StartingBlockIndex + " however only " + blockDatas.Length + " avaliable.");
                        block = blockDatas.Length - 1;
                    }
                    else
                    {
                        block = Game.Roots.ActionRoot.DebugSettings.StartingBlockIndex;
                    }
                }
            }

            StartBlock(blockDatas[block],isTutorial,NewBlockInfo.show);
            
            
            currentRepeat = 0;
        }
        
        // Unloading the action root stops every Enemy-layer timer.
        Game.Roots.ActionRoot.ListenRootUnloaded(StopTimers);
    }

    void StopTimers()
    {
        Game.TimerManager.StopAll(TimeScaleLayer.Enemy);
    }
    
    /// <summary>
    /// Finds the block by reference. When the block is not found, for example a null currentBlock
    /// in debug spawn, it logs and returns 0.
    /// </summary>
    int GetBlockNum(SpawnBlockData blockToFind)
    {
        for (var i = 0; i < blockDatas.Length; ++i)
        {
            if (blockToFind == blockDatas[i])
                return i;
        }
        
        Debug.Log("GetBlockNum can't find block. Return 0;");
        return 0;
    }
    
    

    void OnRevive()
    {
        // Blocks 0 and 1 are never reduced. Otherwise the spawner steps back 1 to 3 blocks (Next's
        // upper bound is exclusive), but not below block 2. For example, block 6 minus 2 gives
        // block 4, and block 3 minus 3 gives 0, which is raised to 2.
        var blockNum = GetBlockNum(currentBlock);
        if (blockNum <= 1)
        {
            //nothing to reduce
            return;
        }
        var random = new System.Random(DateTime.Now.Millisecond);
        var goBackFromCurrentBlockBy = random.Next(1, 4);
        var actualBlockNum = blockNum - goBackFromCurrentBlockBy ;
        if (actualBlockNum <= 2)
        {
            actualBlockNum = 2;
        }
        
        Debug.Log(blockNum + " ==> " + actualBlockNum);
        
        spawnTimer.Halt();
        // ignore skips the warning. currentRepeat is not reset, so the repeat count carries over
        // into the new block.
        StartBlock(blockDatas[actualBlockNum],false,NewBlockInfo.ignore);
    }
    
    void StartBlock(SpawnBlockData block, bool isNewGame = false, NewBlockInfo showInfo = NewBlockInfo.show)
    {
        // A warning is raised only when the block has one, the call is not the new-game start and
        // showInfo is show.
        if (block.HasWarnig() && !isNewGame && showInfo == NewBlockInfo.show)
        {
            Game.Events.ShowWarning.Invoke(block.GetWarningID);
        }
        
        currentBlock = block;
        currentStep = 0;
        if (spawnTimer != null)
        {
            spawnTimer.Stop();
        }
        
        // The first step runs after EnemiesSpawnRate, not at once; the callback reads currentStep
        // when it fires.
        spawnTimer = Game.TimerManager
            .Start(Game.Roots.ActionRoot.Data.EnemiesSpawnRate, () =>
            {
                RecursiveTimer(currentStep);
            }).SetLayer(TimeScaleLayer.Enemy);
    }

    private EnemyType GetRandomEnemyType()
    {
        var array = (EnemyType[])Enum.GetValues(typeof(EnemyType));
        return array[array.Length.RandomTo()];
    }
    
    void RecursiveTimer(int step)
    {
        if (currentBlock == null)
            return;
        
        // Past the last step the block ends here without rearming; OnBlockEnded starts the next
        // timer through StartBlock.
        if (currentStep >= currentBlock.AllDatas.Count)
        {
            OnBlockEnded();
            return;
        }

        var dataToSpawn = currentBlock.AllDatas[currentStep];
        if (dataToSpawn.Wave != null)
        {
            if (dataToSpawn.Wave.HasWarnig())
            {
                Game.Events.ShowWarning.Invoke(dataToSpawn.Wave.GetWarningID);
            }
            
            EnemiesWave wave = Instantiate(dataToSpawn.Wave);
            dataToSpawn.Wave.Init();
            Destroy(wave.gameObject, 0.1f);

            // Tutorial steps show their tutorial content instead of trying to spawn a bonus.
            if (dataToSpawn.useTutorial)
            {//no bonus on tutorial
                Game.Events.ShowTutorialStep.Invoke(dataToSpawn.TutorialContent);
            }
            else SpawnBonus();
        }
       
        if (spawnTimer != null)
        {
            spawnTimer.Stop();
        }
        // The callback advances currentStep before running it. A step with a Delay of 3 runs the
        // next step 3 s later, and a step without a wave only waits.
        spawnTimer = Game.TimerManager
            .Start(dataToSpawn.Delay, () => { RecursiveTimer(currentStep += 1); }).SetLayer(TimeScaleLayer.Enemy);
    }

    /// <summary>
    /// Counts enemies whose subtype is not Bonus and that are within 18 units of the kitty,
    /// measured in 3D.
    /// </summary>
    public int GetActiveEnemiesCloseToPlayer()
    {
        var enemiesNum = 0;
        foreach (var enemy in EnemyList)
        {
            if(enemy.EnemyData.Subtype == EnemySubtype.Bonus)
                continue;
            
            var mag = (enemy.transform.position - Game.Roots.ActionRoot.Kitty.transform.position).magnitude;
            if (mag < 18)
                enemiesNum ++;
        }
        return enemiesNum;
    }

    /// <summary>
    /// Keeps at most one bonus on screen, and only spawns the random bonus pick if its
    /// CouldBeSpawned allows it.
    /// </summary>
    void SpawnBonus()
    {
        if(HasBonusOnScreen())
            return;

        var data = Game.Roots.ActionRoot.Data.GetEnemyDataByQuality(EnemyQuality.Bonus).RandomData();

        if (!data.CouldBeSpawned())
            return;
        
        SpawnEnemy(data);
        
    }

    /// <summary>
    /// An enemy counts as a bonus if either its quality or its subtype is Bonus.
    /// </summary>
    bool HasBonusOnScreen()
    {
        foreach (var activeEnemy in activeEnemyList)
        {
            if(activeEnemy.EnemyData.Quality == EnemyQuality.Bonus)
                return true;
            if(activeEnemy.EnemyData.Subtype == EnemySubtype.Bonus)
                return true;
        }

        return false;
    }


    /// <summary>
    /// Kills every active enemy, or only those not immune when immunityCheck is respectImmunity. A
    /// combo event follows only if at least KillsForCombo enemies died, combo is not forbidden and
    /// score is allowed. allowCombo passes true and any other allowed value passes false. For
    /// example, with KillsForCombo 3, killing 2 raises nothing.
    /// </summary>
    public void KillAll(ComboAllowedCheck withCombo = ComboAllowedCheck.forbidCombo, ScoreCheck addScore = ScoreCheck.forbidAddScore, EnemyRenlaniaImmunityCheck immunityCheck = EnemyRenlaniaImmunityCheck.ignoreImmunity)
    {
        var i = 0;
        var comboData = new List<ComboData>();

        var ignoreScore = false;
        
        if (addScore == ScoreCheck.forbidAddScore)
        {   
            ignoreScore = true;
        }

        // Targets are gathered into a separate list first, because RemoveEnemy changes
        // activeEnemyList and it cannot be changed while it is being enumerated.
        var enemiesToKill = new List<AEnemy>();
        foreach (var enemy in activeEnemyList)
        {
            if ((immunityCheck == EnemyRenlaniaImmunityCheck.respectImmunity) && enemy.EnemyData.ImmuneToRenlaniaAttack == true )
            {
                continue;
            }

            comboData.Add(new ComboData{
                Position = enemy.transform.position, 
                Score = enemy.KillingPoins});
            enemiesToKill.Add(enemy);
        }
        foreach (var enemy in enemiesToKill)
        {
            enemy.Kill(true, ignoreScore);
            RemoveEnemy(enemy, ignoreScore);
            i++;
        }

        if (i < Game.Roots.ActionRoot.Data.KillsForCombo)
            return;
        
        if (withCombo != ComboAllowedCheck.forbidCombo && ignoreScore == false)
        {
            if (withCombo == ComboAllowedCheck.allowCombo)
            {
                Game.Events.Combo.Invoke(comboData, true);
            }
            else
            {
                Game.Events.Combo.Invoke(comboData, false);
            }
            
        }
    }

    /// <summary>
    /// Removing an enemy that is not listed does nothing, so repeated removals of the same enemy
    /// are harmless.
    /// </summary>
    public void RemoveEnemy(AEnemy enemy, bool ingnoreScore = false)
    {
        if (activeEnemyList.Contains(enemy))
        {
            activeEnemyList.Remove(enemy);
        }
    }
    
    public void SpawnEnemy(EnemyData enemyData)
    {
        // The null argument picks the Vector2? overload. Without it, the call would resolve back to
        // this method.
        SpawnEnemy(enemyData, null);
    }
    
    /// <summary>
    /// Calls the single-argument overload count times; a count of 0 or less spawns nothing.
    /// </summary>
    public void SpawnEnemy(EnemyData enemyData, int count = 1)
    {
        for (var i = 0; i < count; i++)
        {
            SpawnEnemy(enemyData);
        }
    }

    public void SpawnEnemyRandomizedPos(EnemyData enemyData, float delay, Vector2 pos, float randomCoefficient = 1.0f)
    {
        // Each axis is moved by a uniform value in [-c, c]. For example, pos (2,5) with c = 1
        // gives x in [1,3] and y in [4,6].
        var modifiedPos = new Vector2 {x = pos.x + Random.Range(-randomCoefficient, randomCoefficient), y = pos.y + Random.Range(-randomCoefficient, randomCoefficient)};
        
        SpawnEnemy(enemyData, delay, modifiedPos);
    }

    public void SpawnEnemyRandomizedPos(List<EnemyData> enemyDataList, float delay, Vector2? pos = null, float randomCoefficient = 1.0f)
    {
        foreach (var data in enemyDataList)
        {
            // Without a position each enemy spawns at once and the delay is not used.
            if (!pos.HasValue)
            {
                SpawnEnemy(data);
                continue;
            }
            
            SpawnEnemyRandomizedPos(data, delay, pos.Value, randomCoefficient);
        }
    }
   
    public void SpawnEnemy(List<EnemyData> enemyDataList, float delay = 0)
    {
        foreach (var data in enemyDataList)
        {
            if (delay == 0)
            {
                SpawnEnemy(data);
                continue;
            }
            
            // A float delay resolves to the delayed overload with no position.
            SpawnEnemy(data, delay);
        }
    }

    /// <summary>
    /// Consumes the caller's list: each timer spawns the first entry, removes it and rearms until
    /// the list is empty. Three enemies with delays of 0.5 to 1 take between 1.5 and 3 s in total.
    /// </summary>
    public void SpawnEnemyWithTimeDelay(List<EnemyData> enemyDataList, float minDelay, float maxDelay)
    {
        if (enemyDataList.Count == 0)
            return;
        
        Game.TimerManager.Start(Random.Range(minDelay, maxDelay), () =>
        {
            SpawnEnemy(enemyDataList.FirstOrDefault());
            enemyDataList.RemoveAt(0);
            SpawnEnemyWithTimeDelay(enemyDataList, minDelay, maxDelay);
        }).SetLayer(TimeScaleLayer.Enemy);
    }
    
    public void SpawnEnemy(EnemyData enemyData, Vector2? pos = null)
    {
        // The enemy is popped from the pool for its type and added to the list before Init, so
        // Init runs on the list's last entry.
        activeEnemyList.Add((AEnemy)Game.PoolManager.Pop(enemyData.Type.ToPoolName()));

        if (pos.HasValue)
            activeEnemyList.Last().Init(pos.Value, enemyData);
        else
            activeEnemyList.Last().Init(enemyData);
        
        if (enemyData.EnableSpawnSound)
        {
            Game.AudioManager.PlaySound(enemyData.SpawnSound);
        }
    }

    /// <summary>
    /// The spawn waits on the Enemy layer, so game over pauses it with the other spawn timers.
    /// </summary>
    public void SpawnEnemy(EnemyData enemyData, float delay, Vector2? pos = null)
    {
        Game.TimerManager.Start(delay, () =>
        {
            SpawnEnemy(enemyData, pos);
        }).SetLayer(TimeScaleLayer.Enemy);
    }

    void OnGameOver()
    {
        // Game over sets the Enemy layer scale to 0, passing ShowReviveDelay, and pauses all
        // Enemy-layer timers until resume.
        Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 0, Game.Roots.ActionRoot.Data.ShowReviveDelay);
        Game.TimerManager.PauseAll(TimeScaleLayer.Enemy);
    }
    
    public EnemiesWave CurrentWave
    {
        get { return currentBlock.AllDatas[currentStep].Wave; } 
    }
    
    #region Debug Spawner
    /// <summary>
    /// These debug helpers each spawn count random enemies picked by quality, subtype or type.
    /// </summary>
    public void SpawnEnemy(EnemyQuality quality, int count = 1)
    {
        for (var i = 0; i < count; i++)
        {
            var data = Game.Roots.ActionRoot.Data.GetEnemyDataByQuality(quality).RandomData();
            SpawnEnemy(data);
        }
    }

    public void SpawnEnemy(EnemySubtype type, int count = 1)
    {
        for (var i = 0; i < count; i++)
        {
            var data = Game.Roots.ActionRoot.Data.GetEnemyDataBySubType(type).RandomData();
            SpawnEnemy(data);
        }
    }
    
    void SpawnRandomEnemy()
    {
        var data = Game.Roots.ActionRoot.Data.GetRandomEnemyData();
        SpawnEnemy(data);
    }
    
    public void SpawnEnemy(EnemyType type, int count = 1)
    {
        for (var i = 0; i < count; i++)
        {
            var data = Game.Roots.ActionRoot.Data.GetEnemyDataByType(type).RandomData();
            SpawnEnemy(data);
        }
    }
    
    #endregion
    
    /// <summary>
    /// Stops all Enemy-layer timers, as unloading does, so no spawn callback fires after this
    /// object is gone.
    /// </summary>
    void OnDestroy()
    {
        Game.TimerManager.StopAll(TimeScaleLayer.Enemy);
    }
    
    void OnBlockEnded()
    {
        if (currentBlock == null)
            return;
        
        // A negative RepeatCount repeats the block forever. RepeatCount 2 runs the block three
        // times in all before it advances.
        if (currentRepeat < currentBlock.RepeatCount || currentBlock.RepeatCount < 0)
        {
            StartBlock(currentBlock);
            currentRepeat += 1;
        }
        else
        {
            currentRepeat = 0;
            var index = blockDatas.ToList().IndexOf(currentBlock);
            index = index + 1;

            if (index < blockDatas.Length)
            {
                // Moving to any later block clears the first-launch flag, so a later Start begins
                // at block 1 and skips the tutorial.
                if (Game.Settings.IsFirstLaunch && index > 0)
                {
                    Game.Settings.IsFirstLaunch = false;
                }
                StartBlock(blockDatas[index]);
            }
            else
            {
                // After the last block the spawner keeps restarting that block.
                StartBlock(blockDatas[blockDatas.Length-1]);
            }
        }
    }

    void OnGameResume()
    {
        // Sets the Enemy layer scale back to 1 and resumes its paused timers, undoing OnGameOver.
        Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 1, 0.3f);
        Game.TimerManager.ResumeAll(TimeScaleLayer.Enemy);
    }

    public int CurrentBlockIndex
    {
        get
        {
            // Gives -1 when currentBlock is null or not in the array.
            return blockDatas.ToList().IndexOf(currentBlock);
        }
    }
}
