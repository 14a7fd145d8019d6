/*
 * Shows a pooled popup for a single combo. Init stores the kill list, adds the combo score to
 * ActionRoot.Score, places the popup between the kitty and the last kill, may play a sound, and
 * starts fade, scale and rise tweens. UpdateTween makes those tweens follow the Enemy time-scale
 * layer. A timer at half of showTime starts the fade-out, which returns the element to the pool
 * when done. Returning to the pool kills every tween.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ComboElement : APoolable
{
    [SerializeField]
    private CanvasGroup canvasGroup;
    [SerializeField]
    private Image background;
    [SerializeField]
    private Text comboCountTextField;
    [SerializeField]
    private Text comboScoreTextField;
    [SerializeField]
    private float showTime;
    [SerializeField]
    private Canvas canvas;
    
    [SerializeField]
    private GameObject comboText;

    private List<Tween> tweens;
    private int comboSoundCount;
    private List<ComboData> comboDataList;
    private bool showComboText;

    private void Awake()
    {
        // Counts the AudioId names containing "combo". This count caps the sound index in
        // PlayAudio.
        comboSoundCount = Enum.GetNames(typeof(AudioId)).ToList().FindAll(n => n.Contains("combo")).Count;
    }

    public void Init(List<ComboData> enemies, bool isComboTextAllowed = true)
    {
        // An empty list is only logged here and is not rejected.
        if (enemies.IsEmpty())
        {
            Debug.Log("<color=red>ERROR:</color> Combo init was called, but no enemies were killed. Game is to crash.");
        }
        comboDataList = enemies;
        showComboText = isComboTextAllowed;
        // Visibility is set on every call because a pooled element keeps its state from its
        // previous use.
        comboText.SetActive(true);
        if (!showComboText) {
            comboText.SetActive(false);
        }
        tweens = new List<Tween>();
        transform.SetAsLastSibling();
        background.transform.MoveTo(Vector3.zero);
        CalculateScore();
        SetComboPos();
        if (showComboText)
        {
            PlayAudio(comboDataList.Count);
        }
        ShowAnim();
        
        Game.TimeScale.ListenUpdate(TimeScaleLayer.Enemy, UpdateTween);
    }

    private void CalculateScore()
    {
        var comboCount = comboDataList.Count;
        
        // Example: with MinComboScore 100, ComboScoreDelta 50 and 4 kills, the score is 100 + 50 ×
        // 3 = 250. The score is added even when the count text is hidden.
        var score = Game.Roots.ActionRoot.Data.MinComboScore + Game.Roots.ActionRoot.Data.ComboScoreDelta * (comboCount - 1);
        if (showComboText) {
            comboCountTextField.text = comboCount.ToString();
        } else {
            comboCountTextField.text = string.Empty;
        }
        comboScoreTextField.text = score.ToString();
        
        Game.Roots.ActionRoot.Score += score;
    }

    private void SetComboPos()
    {
        var firstPos = Game.Roots.ActionRoot.Kitty.transform.position;
        var lastPos = comboDataList.Last().Position;
        // Places the popup 60% of the way from the kitty to the last kill. The screen point is
        // divided by the canvas scale factor to convert it to canvas units.
        var pos = Vector3.Lerp(firstPos, lastPos, .6f);
        var screenPos = Camera.main.WorldToScreenPoint(pos);
        GetComponent<RectTransform>().MoveTo(screenPos.ToV2FromXY() / canvas.scaleFactor);
    }

    private void PlayAudio(int comboCount)
    {
        // A combo of exactly KillsForCombo kills plays no sound.
        if (comboCount == Game.Roots.ActionRoot.Data.KillsForCombo)
        {
            return;
        }
        
        // Example: with KillsForCombo 3, 5 kills and 4 combo sounds, min(5 − 4, 3) = 1. The result
        // is clamped to the range 0 to comboSoundCount − 1. The sound is the first AudioId name
        // containing that digit, and its position is cast back to AudioId.
        var audioIndex = Convert.ToInt32(Math.Max(0, Math.Min(comboCount - (Game.Roots.ActionRoot.Data.KillsForCombo + 1), comboSoundCount - 1)));
        var soundId = Enum.GetNames(typeof(AudioId)).ToList()
            .FindIndex(t => t.Contains(audioIndex.ToString()));

        if (Game.Roots.ActionRoot.Data.GetComboSoundPermission(audioIndex))
        {
            Game.AudioManager.PlaySound((AudioId)soundId, 1.0f);
        }
    }
    
    private void UpdateTween(float timeScale) {
        if (!tweens.IsEmpty()) {
            tweens.ForEach((tween) => {
                // Ignores the parameter and reads the Enemy layer's current scale for each tween.
                tween.timeScale = Game.TimeScale.GetScale(TimeScaleLayer.Enemy);
            });
        }
    }

    private void ShowAnim()
    {
        transform.ScaleTo(0.4f);
        canvasGroup.alpha = 0;

        tweens.Add(canvasGroup.DOFade(1, 0.1f));
        tweens.Add(transform.DOScale(1, 0.15f).SetEase(Ease.OutBack));
        tweens.Add(background.transform
            .DOLocalMoveY(150, showTime)
            .SetRelative()
            .SetEase(Ease.OutQuad));

        // The timer runs on the Common layer while the tweens follow the Enemy layer. The fade-out
        // lasts half of showTime, and the rise lasts the full showTime.
        Game.TimerManager.Start(showTime * 0.5f, HideAnim, TimeScaleLayer.Common);
    }

    private void HideAnim()
    {
        tweens.Add(canvasGroup
            .DOFade(0, showTime * 0.5f)
            .OnComplete(ReturnToPool));
    }

    public override void OnPop()
    {
        if (gameObject != null)
        {
            gameObject.SetActive(true);
        }
        base.OnPop();
    }

    public override void OnReturnedToPool() {
        // Null until the first Init, since tweens is created there.
        if (tweens != null)
        {
            tweens.ForEach(t => t.Kill());
        }
    }
}
