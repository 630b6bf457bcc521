/*
 * Every m_RustleTime seconds, plays a random rustle clip and fires the "Rustle" animator trigger.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
	public class TreeRustler : MonoBehaviour
	{
		#region fields

		[SerializeField] AudioSource m_AudioSource;
		[SerializeField] AudioClip[] m_RustleSounds;
		[SerializeField] Animator m_Anim;

		[SerializeField] float m_RustleTime;

		float _timer;

		#endregion

		#region Unity Callbacks

		public void Update()
		{
			_timer += Time.deltaTime;
			if (_timer >= m_RustleTime)
			{
				RustleSound();
				RustleAnim();

				// Setting the timer to zero discards any overshoot past m_RustleTime, so the
				// intervals drift slightly long.
				_timer = 0;
			}
		}

		public void RustleSound()
		{
			// The integer range 0 to 4 yields indices 0 through 3, so m_RustleSounds needs at
			// least four clips.
			int sound = Random.Range(0, 4);
			m_AudioSource.PlayOneShot(m_RustleSounds[sound]);
		}

		public void RustleAnim()
		{
			m_Anim.SetTrigger("Rustle");
		}

		#endregion
	}
}
