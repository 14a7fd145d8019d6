/*
 * Spawns the background chosen by the saved TerrainType index, then advances and wraps that index
 * so the next swap uses the following background. On NextBattleStarted it creates the next
 * background, cross-fades it in over 3 seconds, and destroys the old one after a 10-unit timer. A
 * swap made while that timer runs completes the timer first, so the old background is destroyed
 * before a new one is created.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Utils.ExtensionMethods;

public class BackgroundController : MonoBehaviour
{
    [SerializeField]
    private List<Background> Backgrounds;

    private Background currentBack;
    private TimerManager.Timer destroyTimer;

    private void Start() {
        Game.Roots.ActionRoot.BackController = this;
        
        transform.ClearChilds();
        currentBack = Instantiate(Backgrounds[Game.Settings.TerrainType], transform);
    
        UpdateSavedBackground();
        Game.Events.NextBattleStarted.Listen(SwapBackgrounds);
    }

    private void UpdateSavedBackground() {
        // Example with three backgrounds: an index of 2 becomes 3, which is at least the count of
        // 3, so it wraps to 0.
        if (++Game.Settings.TerrainType >= Backgrounds.Count) {
            Game.Settings.TerrainType = 0;
        }
    }
    
    public BackgroundStyle CurrentBack
    {
        get {
            return currentBack.Style;
        }
    }

    private void SwapBackgrounds() {
        if (currentBack == null) {
            return;
        }
        
        if (destroyTimer != null && destroyTimer.IsWorking) {
            destroyTimer.Complete();
        }
        
        Background newBack = Instantiate(Backgrounds[Game.Settings.TerrainType], transform);
        newBack.Swapper.FadeOut(0);
        newBack.Swapper.FadeIn(3);
        currentBack.Swapper.FadeOut();

        destroyTimer = Game.TimerManager.Start(10, () => {
            DestroyImmediate(currentBack.gameObject);
            currentBack = newBack;
        }, TimeScaleLayer.Common);

        UpdateSavedBackground();
    }
}
