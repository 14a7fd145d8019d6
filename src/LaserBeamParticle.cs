/*
 * Wraps a charge and a shot particle system for a laser beam. Charging plays the charge effect,
 * shooting swaps it for the shot effect, and Init and Deactivate reset both.
 */
using UnityEngine;

public class LaserBeamParticle : MonoBehaviour
{
	[SerializeField] ParticleSystem shotParticles = null;
	[SerializeField] ParticleSystem chargeParticles = null;
	[SerializeField] Vector2 displacement = Vector2.zero;

	public void Init() {
		gameObject.SetActive(true);
		StopAll();
	}

	public void Deactivate() {
		gameObject.SetActive(false);
		StopAll();
	}

	public void Charging() {
		if (chargeParticles != null) {
			chargeParticles.Play();
		}
	}

	public void Shoot(float duration) {
		if (chargeParticles != null) {
			chargeParticles.Stop();
		}
		if (shotParticles != null) {
			shotParticles.Play();
		}
	}

	public void StopAll() {
		if (chargeParticles != null) {
			chargeParticles.Stop();
			// Rewinding to zero makes the next Play start from the beginning of the effect.
			chargeParticles.time = 0f;
		}

		if (shotParticles != null) {
			shotParticles.Stop();
			shotParticles.time = 0f;
		}
	}
}
