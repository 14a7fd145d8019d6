/*
 * The base for tutorial steps. After startStepDelay it listens to Enemy-layer updates, makes the
 * kitty aim up and shows the step once the first enemy comes within activatedDistance. Showing
 * fades the step in, scales the Enemy layer to 0 and animates the text and button. Releasing
 * restores the Enemy layer and fades out; after fadeDuration it reports the step and raises
 * EndTutorialStep.
 */
using System;
using System.Linq;
using Assets.Scripts.Utils.ExtensionMethods;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TutorialStepContent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	[SerializeField] protected float startStepDelay;
	[SerializeField] protected float activatedDistance;
	[SerializeField] protected float fadeDuration;
	[SerializeField] protected Text text;
	
	[Space]
	[SerializeField] protected CanvasGroup canvasGroup;
	[SerializeField] protected Button actionButton;

	[SerializeField] private int numberInTutorOrder;

	private bool isActivated;
	private bool isReleased;

	private void Awake()
	{
		canvasGroup.alpha = 0;
		actionButton.gameObject.SetActive(false);
		
		isActivated = false;
		isReleased = false;
		
		Game.TimerManager.Start(startStepDelay, () =>
		{
			Game.TimeScale.ListenUpdate(TimeScaleLayer.Enemy, OnEnemyUpdate);
		}, TimeScaleLayer.Common);
	}

	private void OnEnemyUpdate(float delta)
	{
		var firstEnemy = Game.Roots.ActionRoot.SpawnManager.EnemyList.FirstOrDefault();
		// Only the first enemy is measured, and only until the step is shown; FakeAim below runs
		// on every update.
		if (firstEnemy != null && !isActivated)
		{
			if (Vector2.Distance(firstEnemy.gameObject.transform.localPosition, Game.Roots.ActionRoot.Kitty.transform.localPosition) <= activatedDistance)
			{
				ShowContext();
			}
		}

		Game.Roots.ActionRoot.Kitty.FakeAim(Vector2.up);
	}

	public virtual bool IsDisabled()
	{
		return false;
	}

	protected virtual void ShowContext()
	{
		isActivated = true;
		
		Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 0, fadeDuration);
		
		canvasGroup.DOKill();
		canvasGroup.DOFade(1, fadeDuration);
		
		Animation();
	}

	protected virtual void Animation()
	{
		TextAnimation(text);
		ButtonAnimation(actionButton);
	}
	
	protected void TextAnimation(Text component)
	{
		if (component == null)
		{
			return;
		}
		
		component.transform.DOKill();
		component.transform.ScaleTo(0);
		
		component.transform.DOScale(Vector3.one, 0.2f).SetDelay(0.2f).SetEase(Ease.OutBack);
	}
	
	protected void ButtonAnimation(Button component)
	{
		if (component == null)
		{
			return;
		}
		
		component.transform.DOKill();
		component.transform.ScaleTo(Vector3.zero);
		component.gameObject.SetActive(true);
		
		// The button grows in over 0.7 s, then pulses between 1 and 1.1 without end until its
		// transform is killed.
		component.transform.DOScale(1, 0.7f).SetEase(Ease.InBack).OnComplete(() =>
		{
			component.transform.DOScale(1.1f, 0.7f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InBack);
		});
	}

	public virtual void ReleaseGame()
	{
		// isReleased makes release run once, so a repeat click cannot fade or finish the step
		// twice.
		if (isReleased)
		{
			return;
		}
		
		isReleased = true;
		
		Game.TimeScale.SetScale(TimeScaleLayer.Enemy, 1, fadeDuration);
		canvasGroup.DOFade(0, fadeDuration);
		
		Game.TimerManager.Start(fadeDuration, FinishTutorialStep, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Common);
	}

	private void FinishTutorialStep()
	{
		Game.Tracking.TutorStepFinished.Send(numberInTutorOrder);
		Game.Events.EndTutorialStep.Invoke(this.gameObject);
	}
	
	public void Shoot()
	{
		ReleaseGame();
		Game.Roots.ActionRoot.Kitty.OnMouseDown(Vector3.zero);
		// The fake press is held for fadeDuration capped at 0.5 s: a 0.3 s fade gives 0.3 s, a 1 s
		// fade gives 0.5 s.
		Game.TimerManager.Start(Math.Min(0.5f, fadeDuration), () =>
		{
			Game.Roots.ActionRoot.Kitty.OnMouseUp(Vector3.zero);
		}, TimeScaleLayer.Common).SetLayer(TimeScaleLayer.Common);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// Before the step is shown, presses pass through to the kitty; releases always do.
		if (!isActivated)
		{
			Game.Roots.ActionRoot.Kitty.FakePointerDown(eventData.position);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		Game.Roots.ActionRoot.Kitty.FakePointerUp(eventData.position);
	}
}
