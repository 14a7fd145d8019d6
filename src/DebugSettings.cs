/*
 * Debug toggles for the inspector. Start switches immortality, debug spawning and the custom start
 * block back off.
 */
using UnityEngine;

public class DebugSettings : MonoBehaviour
{
    public bool IsImmortal;

    [Space] 
    public bool isCustomStartBlock;
    [Tooltip("Use Element number from spawner above.")]
    public int StartingBlockIndex;

    [Space]
    public bool DebugSpawn;
    public EnemyType SpawnedEnemy;

    private void Start()
    {
        IsImmortal = false;
        DebugSpawn = false;
        isCustomStartBlock = false;
    }
}
