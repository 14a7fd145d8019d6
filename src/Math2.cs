/*
 * Static helpers for random values and for linear remapping between ranges.
 */
using UnityEngine;

public class Math2 : MonoBehaviour
{
    public static float Random01()
    {
        return UnityEngine.Random.Range(0.0f, 1.0f);
    }

    public static bool RandomBool()
    {
        return UnityEngine.Random.Range(0.0f, 1.0f) > 0.5f;
    }

	public static float Remap01(float value, float min, float max)
    {
		// Not clamped: value 15 with bounds 10..20 gives 0.5, and 25 gives 1.5.
		return (value - min) / (max - min);
	}

    public static float Remap(float value, float from1, float from2, float to1, float to2)
    {
        return (value - from1) / (from2 - from1) * (to2 - to1) + to1;
    }
}
