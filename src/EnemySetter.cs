/*
 * Spawns enemies at the centers of child BoxCollider2D areas. On Awake it gathers the colliders
 * and picks one random type pair from its list. It then looks up the matching EnemyData and asks
 * the spawn manager to spawn that enemy at every collider center after respDelay.
 */
using System.Collections.Generic;
using Assets.Scripts.Utils.ExtensionMethods;
using UnityEngine;

public class EnemySetter : MonoBehaviour {

    [SerializeField] private float respDelay;
    [SerializeField] private EnemyTypePare[] requaeredEnemy;
    List<BoxCollider2D> colliders;
    private EnemyData data;
    
    public void SetupEnemy()
    {
        // An unset or empty list spawns nothing.
        if (requaeredEnemy == null || requaeredEnemy.Length == 0) return;
        var enemyTypePare = requaeredEnemy[requaeredEnemy.Length.RandomTo()];
        data = Game.Roots.ActionRoot.Data.GetEnemyByEnemyTypePare(enemyTypePare);
        InitData();
    }
    
    private void InitData()
    {
        foreach (var collider in colliders)
        {
            Game.Roots.ActionRoot.SpawnManager.SpawnEnemy(data, respDelay, collider.bounds.center);
        }
    }
    
    private void Awake()
    {
        colliders = new List<BoxCollider2D>();
        // The colliders must be gathered before SetupEnemy, because InitData iterates them.
        colliders.AddRange(GetComponentsInChildren<BoxCollider2D>());
        SetupEnemy();
    }
}
