/*
 * Pairs a background prefab with its style, finding its swapper if unassigned.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    public BackgroundStyle Style;
    public BackSwapper Swapper;

    private void Awake() {
        if (Swapper == null) {
            Swapper = GetComponent<BackSwapper>();
        }
    }
}
