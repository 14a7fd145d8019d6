/*
 * Pooled on-screen warning: Init picks the message prefab whose WarningData ID matches and copies
 * its text. It then places itself at the world origin's screen point, fades and scales in, plays
 * that prefab's sound, and later fades out and returns to the pool. Its tweens are kept in a list
 * so their speed follows the Enemy time layer and they can be killed on return.
 */
using System.Collections.Generic;
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WarningElement : APoolable
{
	[SerializeField]
	private CanvasGroup canvasGroup;
	[SerializeField]
	private Text textField;

	[SerializeField]
	private float showTime;
	
	[SerializeField]
	private Canvas canvas;
	
	[Header("Messages")]
	[SerializeField]
	private GameObject[] textToShowPrefab;
	
	private List<Tween> tweens;

	private Vector3 saveScale;
	private RectTransform textFieldTransform;
	
	private void Awake()
	{
		textFieldTransform = textField.GetComponent<RectTransform>();
		// Captured once, so each reuse resets the text scale before it grows to 1.7 again.
		saveScale = textFieldTransform.localScale;
	}
	
	public void Init(e_WarningID requestedWarningID)
	{
		// No_Warning or an unknown ID returns before any tween, sound or position change.
		if (requestedWarningID == e_WarningID.No_Warning) return;

		var usedWarning = GetRequestedTextForWarning(requestedWarningID);
		if (usedWarning == null) return;

		// The prefab is instantiated only to read its Text and WarningData, and the copy is
		// destroyed at the end of Init.
		var fetchedWarning = Instantiate(usedWarning);
		textField.text = fetchedWarning.GetComponent<Text>().text;
		
		textFieldTransform.ScaleTo(saveScale);

		SetWarningPos();
		
		// A fresh list on each Init, so tweens from an earlier use are not retimed; ShowAnim needs
		// it to exist.
		tweens = new List<Tween>();
		
		transform.SetAsLastSibling();
		
		ShowAnim();
		Game.TimeScale.ListenUpdate(TimeScaleLayer.Enemy, UpdateTween);

		Game.AudioManager.PlaySound(GetWarningData(fetchedWarning).GetAudioID, 1.2f);
		
		DestroyImmediate(fetchedWarning);
	}
	
	private WarningData GetWarningData(GameObject usedWarning)
	{
		return usedWarning.GetComponent(nameof(WarningData)) as WarningData;
	}
	
	private GameObject GetRequestedTextForWarning(e_WarningID requestedWarningID)
	{
		foreach (var warningSelected in textToShowPrefab)
		{
			var warningDataGot = GetWarningData(warningSelected);
			if (warningDataGot == null)
			{
				Debug.Log("<color=red>ERROR:</color> WarningElement found wrong TEXT type with no WarningData attached. Ignored.");
				continue;
			}
			
			if (warningDataGot.getWarnigID == requestedWarningID)
			{
				return warningSelected;
			}

			continue;
		}

		Debug.Log("<color=red>UNEXPECTED ERROR:</color> WarningElement can't find WarningData for ID " + requestedWarningID + ". Ignored.");
		return null;
	}

	private void SetWarningPos()
	{
		// The world origin is projected to screen pixels, then divided by the canvas scale factor
		// to get canvas units: pixel (540, 960) at scale 2 gives (270, 480).
		var screenPos = Camera.main.WorldToScreenPoint(Vector3.zero);
		
		GetComponent<RectTransform>().MoveTo((screenPos.ToV2FromXY()) / canvas.scaleFactor);
	}

	private void UpdateTween(float timeScale)
	{
		if (tweens.IsEmpty())
		{
			return;
		}
		
		tweens.ForEach(tween =>
		{
			tween.timeScale = Game.TimeScale.GetScale(TimeScaleLayer.Enemy);
		});
	}
	
	private void ShowAnim()
	{
		canvasGroup.alpha = 0f;
		tweens.Add(canvasGroup.DOFade(1f, 0.1f));
		tweens.Add(textField.transform.DOScale(1.7f , showTime).SetEase(Ease.OutQuad));

		// The hide starts halfway through showTime and fades over the other half, so with showTime
		// 1 the fade-out starts at 0.5 and ends near 1.0.
		Game.TimerManager.Start(showTime * 0.5f , HideAnim, TimeScaleLayer.Common);
	}

	private void HideAnim()
	{
		tweens.Add(canvasGroup.DOFade(0f, showTime*0.5f). OnComplete(ReturnToPool));
	}
	
	public override void OnPop()
	{
		if (gameObject == null)
		{
			Debug.Log("<color=red>UNEXPECTED ERROR:</color> WarningElement can't set GameObject active BC uts == null.");
			return;
		}
		gameObject.SetActive(true);
		base.OnPop();
	}
		
	public override void OnReturnedToPool()
	{
		if (tweens != null)
		{
			// Killing the tweens also stops a fade whose OnComplete would otherwise return this
			// element to the pool.
			tweens.ForEach(t => t.Kill());
		}
	}
}
