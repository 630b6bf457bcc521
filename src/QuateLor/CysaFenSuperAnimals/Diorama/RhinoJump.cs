/*
 * Plays rhino sounds. Update plays this object's AudioSource when a new touch hits an object
 * tagged "RhinoJump". PlayJumpSound plays one of the first two jump clips as a one-shot through
 * m_AudioSource.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
	public class RhinoJump : MonoBehaviour
	{
		#region fields

		[SerializeField] private Animator m_Anim;
		[SerializeField] private AudioSource m_AudioSource;
		[SerializeField] private AudioClip[] m_JumpSounds;

		private RaycastHit _hit;

		#endregion

		#region public functions

		public void PlayJumpSound()
		{
			// The integer Random.Range excludes its upper bound, so this yields 0 or 1, and
			// m_JumpSounds needs at least two clips.
			int jumpIndex = Random.Range(0, 2);
			m_AudioSource.PlayOneShot(m_JumpSounds[jumpIndex]);
		}

		#endregion

		#region unity callbacks

		public void Update()
		{
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(ray, out _hit))
				{
					if (_hit.transform.tag == "RhinoJump")
					{
						// This uses the AudioSource on this GameObject, which may differ from
						// m_AudioSource.
						GetComponent<AudioSource>().Play();
					}
				}
			}
		}

		#endregion
	}
}
