using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Represents a part of battle, with specific spawn parameters and enemies.
/// </summary>
public class EnemiesWave : MonoBehaviour
{
    /// <summary>
    /// Index identifies the wave; the warning check compares against No_Warning.
    /// </summary>
    [SerializeField] private int index;
    [SerializeField] private e_WarningID shownWarningMessage;

    [SerializeField] private float startSpeed = 5;
    [SerializeField] private float speedDuration = 1;

    public int Index => index;

    public virtual void Init()
    {
        
    }

    private void Awake()
    {
        
    }

    /// <summary>
    /// True when any warning other than No_Warning is set for the wave.
    /// </summary>
    public bool HasWarnig()
    {
        return shownWarningMessage != e_WarningID.No_Warning;
    }

    public e_WarningID GetWarningID => shownWarningMessage;
}
