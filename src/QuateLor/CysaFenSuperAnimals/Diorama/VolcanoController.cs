/*
 * Every m_TimeToExplode seconds, bursts 50 lava particles and plays the explosion sound.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
	public class VolcanoController : MonoBehaviour
	{
		#region fields

		[SerializeField] ParticleSystem m_Lava;
		[SerializeField] ParticleSystem m_Smoke;
		[SerializeField] AudioSource m_ExplodeSound;

		[SerializeField] float m_TimeToExplode;

		float _timer;

		#endregion

		#region Unity Callbacks

		public void Update()
		{
			_timer += Time.deltaTime;
			if (_timer >= m_TimeToExplode)
			{
				// Resetting to zero rather than subtracting drops the overshoot. A zero interval
				// triggers an eruption every frame.
				_timer = 0;

				m_Lava.Emit(50);
				m_ExplodeSound.Play();
			}
		}

		#endregion
	}
}
