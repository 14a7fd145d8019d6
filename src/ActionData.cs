/*
 * Holds tuning values set in the inspector and, in Awake, merges the enemy data from all seven
 * subtype helpers into one list that the lookup methods filter by quality, type, subtype or a type
 * and subtype pair. Lookups return null rather than an empty list when nothing matches. It also
 * throttles combo sounds with one counter per entry of ComboSoundDelays. Those counters are
 * created in Awake, so GetComboSoundPermission needs Awake to have run first.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils.ExtensionMethods;
using UnityEngine;

public class ActionData : MonoBehaviour
{
    [Space]
    public float KittyShootCooldown;
    public float KittyUltimateCooldown;
    
    public int KittyStartingHealth;
    
    [Space]
    public float EnemiesSpawnRate;
    public float ShowReviveDelay;

    [Range(1, 999)]
    public int RevivesPerPlaySession;

    [Space]
    public float KillsForCombo;

    public int[] ComboSoundDelays;
    public int MinComboScore;
    public int ComboScoreDelta;

    [Space]
    public bool disableArrowUI;

    [Space]
    public EnemyCommon EnemyCommon;
    public EnemyCharger EnemyCharger;
    public EnemyFlyer EnemyFlyer;
    public EnemyDestroyer EnemyDestroyer;
    public EnemyBarrier EnemyBarrier;
    public EnemySplitter EnemySplitter;
    public EnemyKittyColaBall EnemyKittyColaBall;
 
    [Space]
    [SerializeField]
    private EnemyCommonDataHelper commonSubtypeData;
    [SerializeField]
    private EnemyChargerDataHelper chargerSubtypeData;
    [SerializeField]
    private EnemyFlyerDataHelper flyerSubtypeData;
    [SerializeField]
    private EnemyDestroyerDataHelper destroyerSubtypeData;
    [SerializeField]
    private EnemyBarrierDataHelper barrierSubtypeData;
    [SerializeField]
    private EnemySplitterDataHelper splitterSubtypeData;
    [SerializeField]
    private EnemyKittyColaBallDataHelper kittyColaBallSubtypeData;

    /// <summary>
    /// Filled only in Awake. GetAllEnemyData hands out this same list, so a caller that changes it
    /// changes what every lookup below sees.
    /// </summary>
    private List<EnemyData> allData = new List<EnemyData>();
    private int[] comboSoundCounter;

    public List<EnemyData> GetAllEnemyData {
        get { return allData; }
    }
    
    public void Awake()
    {
        allData.AddRange(commonSubtypeData.GetData());
        allData.AddRange(chargerSubtypeData.GetData());
        allData.AddRange(flyerSubtypeData.GetData());
        allData.AddRange(destroyerSubtypeData.GetData());
        allData.AddRange(barrierSubtypeData.GetData());
        allData.AddRange(splitterSubtypeData.GetData());
        allData.AddRange(kittyColaBallSubtypeData.GetData());
        
        // Creates one counter per delay entry. GetComboSoundPermission skips counting for any
        // index at or past this length.
        comboSoundCounter = new int[ComboSoundDelays.Length];
    }
    
    public EnemyData GetKittyColaBallData() {
        // GetData is called twice here. First throws if the helper yields an empty sequence. A
        // null first element is only logged and is still returned.
        if (kittyColaBallSubtypeData.GetData().First() == null) { 
            Debug.Log("kittyColaBallSubtypeData.GetData().First() == null"); 
        }
        return kittyColaBallSubtypeData.GetData().First();
    }

    public EnemyData GetRandomEnemyData()
    {
        var dataList = allData.ToList();
        // Returning early on an empty list means RandomTo is never called with zero.
        if (dataList.Count == 0) {
            return null;
        }

        return dataList[dataList.Count.RandomTo()];
    }

    public List<EnemyData> GetEnemyDataByQuality(EnemyQuality quality)
    {
        var localData =
            allData.Where(d => d.Quality == quality).ToList();
        // Logs the quality and this object's name, then returns null. Callers must check for null,
        // not for an empty list.
        if (localData.Count == 0)
        {
            Debug.Log("<color=red>ERROR:</color> Game can't find mosters for quality"
                      + quality + " in a wave " + name + ". Please, check wave parameteres.", this);
            return null;
        }
        
        return localData;
    }

    public List<EnemyData> GetEnemyDataByTypeAndSubType(EnemyType enemyType, EnemySubtype subtype)
    {
        // Filters by type first and then by subtype, so each failure is logged separately. Both
        // messages print only the type, not the subtype.
        var localData = allData.Where(d => d.Type == enemyType).ToList();
        if (localData.Count == 0)
        {
            Debug.Log("<color=red>ERROR:</color> GetEnemyDataByTypeAndSubType can't find Enemy for type "
                      + enemyType);
            return null;
        }

        var listForSubData = localData.Where(d => d.Subtype == subtype).ToList();
        if (listForSubData.Count == 0)
        {
            Debug.Log("<color=red>ERROR:</color> GetEnemyDataByTypeAndSubType can't find Enemy for sub type "
                      + enemyType);
            return null;
        }
        
        return listForSubData;
    }

    public List<EnemyData> GetEnemyDataByType(EnemyType enemyType)
    {
        var localData = allData.Where(d => d.Type == enemyType).ToList();
        // Returns null with no log when there is no match, unlike the two lookups above.
        if (localData.Count == 0){
            return null;
        }
        return localData;        
    }
    
    public List<EnemyData> GetEnemyDataBySubType(EnemySubtype subtype)
    {
        var localData = allData.Where(d => d.Subtype == subtype).ToList();
        if (localData.Count == 0){
            return null;
        }
        return localData;        
    }
    
    /// <summary>
    /// Prefers an entry matching both type and subtype, and otherwise falls back to the first entry
    /// of that type in allData order. For example, asking for a flyer subtype that has no data
    /// returns the first flyer. It returns null only when no entry has the type.
    /// </summary>
    public EnemyData GetEnemyByEnemyTypePare(EnemyTypePare pare){
        var localData = allData.Where(d => d.Type == pare.Type).ToList();
        if (localData.Count == 0){
            return null;
        }
        var differendSubsData = localData.FirstOrDefault(e => e.Subtype == pare.Subtype);
        
        return differendSubsData ?? localData.FirstOrDefault();        
    }

    /// <summary>
    /// Grants a sound once every ComboSoundDelays[i] calls. With a delay of 3, the counter starts
    /// at 0, so 0 % 3 == 0 permits, resets and increments to 1. Calls two and three see 1 and 2 and
    /// are refused. Call four sees 3 and permits. The sound therefore plays on calls 1, 4, 7 and so
    /// on. A delay of 0 always permits and avoids a modulo by zero. Indices past the counter array
    /// are always permitted and are not counted.
    /// </summary>
    public bool GetComboSoundPermission(int soundIndex)
    {
        bool permission = true;
        if (soundIndex < comboSoundCounter.Length)
        {
            permission = ComboSoundDelays[soundIndex] == 0 || comboSoundCounter[soundIndex]%ComboSoundDelays[soundIndex] == 0;
            if (permission)
            {
                comboSoundCounter[soundIndex] = 0;
            }
            comboSoundCounter[soundIndex]++;
        }
        return permission;
    }
}
