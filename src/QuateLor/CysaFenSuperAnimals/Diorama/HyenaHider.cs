/*
 * Lets the player make a hyena hide with a tap. A new touch hitting an object tagged "Hyena" sets
 * the hidden state and plays a sound. A timer then returns it to view after m_HideTime seconds,
 * which defaults to 8 when not set positive.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
	public class HyenaHider : MonoBehaviour
	{

		[SerializeField] float m_HideTime;

		Animator _animator;
		float _timer;
		bool _hidden;

		RaycastHit _hit;

		void Start()
		{
			_animator = GetComponent<Animator>();
			if (m_HideTime <= 0) { m_HideTime = 8; }
		}

		void Update()
		{
			// The animator is fed before this frame's timer and tap handling, so a change shows up
			// one frame later.
			_animator.SetBool("Hide", _hidden);

			if (_hidden)
			{
				_timer += Time.deltaTime;
				if (_timer >= m_HideTime)
				{
					_timer = 0;
					_hidden = false;
				}
			}

			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(ray, out _hit))
				{
					if (_hit.transform.tag == "Hyena")
					{
						// The sound plays only when the hyena goes from visible to hidden. Tapping
						// again while hidden does not restart the timer.
						if (!_hidden)
						{
							GetComponent<AudioSource>().Play();
						}
						_hidden = true;
					}
				}
			}
		}
	}
}
