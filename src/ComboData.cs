/*
 * Holds one killed enemy's position, score and reference for combos.
 */
using UnityEngine;

public class ComboData
{
    public Vector3 Position;
    public int Score;
    public AEnemy Enemy;
}
