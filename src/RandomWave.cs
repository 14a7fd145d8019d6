/*
 * Builds a wave at random. For each quality/count entry it takes the enemies of that quality and
 * narrows them to the configured type/subtype pairs, if any are set. It then draws Count random
 * picks and passes them to the spawn manager. The manager spawns them one at a time, with a random
 * gap between minRespDelay and maxRespDelay. Each entry starts its own delayed chain, so the
 * groups spawn alongside each other.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RandomWave : EnemiesWave
{
    [SerializeField] 
    private EnemyQualityPare[] enemySetupData;

    [SerializeField] 
    private EnemyTypePare[] typeList;

    [SerializeField] 
    private float minRespDelay = 0.5f;
    [SerializeField] 
    private float maxRespDelay = 0.5f;

    public override void Init()
    {
        foreach (var data in enemySetupData)
        {
            var list = Game.Roots.ActionRoot.Data.GetEnemyDataByQuality(data.Quality);//these enemies are gonna be spawned
            
            var searchReq = list.Where(enemyData => 
            {
                // An empty typeList keeps every enemy of the quality; otherwise an enemy must
                // match both the type and the subtype of some pair.
                if (typeList.Length > 0)
                {
                    return typeList.Where(enemyTypePare => enemyData.Type == enemyTypePare.Type && enemyData.Subtype == enemyTypePare.Subtype).ToList().Count > 0;                    
                }
                return true;
                
            }).ToList();

            // When the type filter matches nothing, the group spawns from the whole quality list.
            if (searchReq.Count == 0)
                searchReq = list;
            
            {
                var waveList = new List<EnemyData>();
            
                for (var i = 0; i < data.Count; i++)
                {
                    var dataRand = searchReq.RandomData();
                    // Null picks are logged and skipped, so the wave can end up smaller than
                    // Count.
                    if (dataRand == null)
                    {
                        Debug.Log("<color=red>ERROR:</color> Game Random Wave spawner recived empty Data for monster to spawn. Please check wave parametres.", this);
                        continue;
                    }
                    waveList.Add(dataRand);
                }
            
                if (waveList.Count == 0)
                {
                    Debug.Log("<color=red>ERROR:</color> Game can't form wave, no monsters were selected. Please check wave parametres.", this);
                    // This return ends all of Init, so entries after the failing one spawn
                    // nothing.
                    return;
                }

                // A max below the min is raised to it, so min 1 and max 0.5 both become 1. The
                // serialized field itself is overwritten.
                if (maxRespDelay < minRespDelay)
                {
                    maxRespDelay = minRespDelay;    
                }

                Game.Roots.ActionRoot.SpawnManager.SpawnEnemyWithTimeDelay(waveList, minRespDelay, maxRespDelay);
            }
        }
    }
}
