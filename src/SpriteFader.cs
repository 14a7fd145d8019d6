/*
 * Fades the attached SpriteRenderer's alpha linearly over FADE_TIME seconds with a coroutine,
 * toward zero for FadeOut and toward one for FadeIn, keeping its RGB.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteFader : MonoBehaviour
{
	public const float FADE_TIME = 2.5f;

	public void FadeOut() {
		StartCoroutine(FadeOutRoutine(GetComponent<SpriteRenderer>()));
	}

	private IEnumerator FadeOutRoutine(SpriteRenderer myRendered) {
		var startTime = Time.time;
		var finishTime = startTime + FADE_TIME;

		Color tmpColor = myRendered.color;
		while (Time.time <= finishTime) {
			// Example: 1 s into the fade, alpha is 1 - 1/2.5 = 0.6. It is updated once per frame,
			// at the end of the frame.
			tmpColor.a = 1 - Mathf.Clamp01((Time.time - startTime) / FADE_TIME);
			myRendered.color = tmpColor;
			yield return new WaitForEndOfFrame();
		}
	}

	public void FadeIn() {
		StartCoroutine(FadeInRoutine(GetComponent<SpriteRenderer>()));
	}

	private IEnumerator FadeInRoutine(SpriteRenderer myRendered) {
		var startTime = Time.time;
		var finishTime = startTime + FADE_TIME;

		Color tmpColor = myRendered.color;
		while (Time.time <= finishTime) {
			tmpColor.a = Mathf.Clamp01((Time.time - startTime) / FADE_TIME);
			myRendered.color = tmpColor;
			yield return new WaitForEndOfFrame();
		}
	}
}
