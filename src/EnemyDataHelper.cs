/*
 * Base component that returns the subtype data entries a helper holds, typed as EnemyData.
 */
using UnityEngine;

public abstract class EnemyDataHelper : MonoBehaviour
{
    public abstract EnemyData[] GetData();
}
