/*
 * Forest background swapper: on fade-out it stops its particle systems and fades the fog sprites
 * to transparent before running the base fade, and ActivateSpecials switches on its particle and
 * firefly objects.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class ForestSwapper : BackSwapper
{
    [SerializeField] GameObject particlesObj1;
	[SerializeField] GameObject particlesObj2;
	[SerializeField] GameObject fireflyes1;
	[SerializeField] GameObject fireflyes2;
	[SerializeField] GameObject fireflyes3;

	[SerializeField] List<ParticleSystem> particles;
	[SerializeField] List<SpriteRenderer> fog;

	private const float FOG_MOVE_DELTA = 32f;
	private const float FIREFLY_MOVE_DELTA = 3f;

	public override void FadeOut(float time = 3f)
	{
		// Stop halts emission, so particles already spawned can still finish their lifetime while
		// the fog fades.
		foreach (ParticleSystem ps in particles)
		{
			ps.Stop();
		}

		foreach (SpriteRenderer render in fog)
		{
			render.DOFade(0f, time);
		}

		base.FadeOut(time);
	}

	public override void FadeIn(float time = 3f)
	{
		base.FadeIn(time);
	}

	public override void ActivateSpecials()
	{
		particlesObj1.SetActive(true);
		particlesObj2.SetActive(true);
		fireflyes1.SetActive(true);
		fireflyes2.SetActive(true);
		fireflyes3.SetActive(true);
	}
}
