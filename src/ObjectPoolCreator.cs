/*
 * In Awake, registers a pool for an inspector-set prefab with the pool manager.
 */
using UnityEngine;

public class ObjectPoolCreator : ExtendedBehaviour
{
    [SerializeField]
    APoolable prefab;
    [SerializeField]
    ObjectPoolName name;
    [Header("Can be empty")]
    [SerializeField]
    int initCapacity;
    [SerializeField]
    RootBase root;
    [SerializeField]
    Transform container;

    // Use this for initialization
    void Awake()
    {
        // Deactivating the source first keeps its clones inactive from creation.
        prefab.gameObject.SetActive(false);
        var poolData = new ObjectPoolData(name, prefab, initCapacity);
        Game.PoolManager.AddPool(poolData, root, container);
    }
}
