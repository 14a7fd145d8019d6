/*
 * Describes one spawn block on a scene object: an optional warning raised when the block starts, a
 * repeat count read by the spawner, and ordered steps. Each step has a wave, the delay before the
 * next step and optional tutorial content.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SpawnBlockData : MonoBehaviour
{
    [Header("Game will ignore first warning for the new game start.")]
    [SerializeField] 
    private e_WarningID shownWarningMessage;
    
    [System.Serializable]
    public class WaveData
    {
        public EnemiesWave Wave;
        [Tooltip("Delay before NEXT wave is to spawn.")]
        public float Delay;
        public bool useTutorial;
        [ConditionalField("useTutorial")]
        public TutorialStepContent TutorialContent;
    }
    
    /// <summary>
    /// N times will this cycle be repeated before jumping to next cycle. -1 for infinity
    /// </summary>
    [Header("BlockRepeatCount")]
    [SerializeField] private int repeatCount;
    public int RepeatCount => repeatCount;
    
    [Header("Waves")]
    [SerializeField] 
    private WaveData[] waveList;

    /// <summary>
    /// Builds a new list on each access, so callers cannot change waveList through it.
    /// </summary>
    public List<WaveData> AllDatas => waveList.ToList();
    
    public WaveData GetWaveData(int index)
    {
        // An index past the end returns null instead of throwing.
        if (index >= waveList.Length)
            return null;
        
        return waveList[index];
    }

    public bool HasWarnig()
    {
        // No_Warning is the value that means the block has no warning.
        return shownWarningMessage != e_WarningID.No_Warning;
    }

    public e_WarningID GetWarningID => shownWarningMessage;
}
