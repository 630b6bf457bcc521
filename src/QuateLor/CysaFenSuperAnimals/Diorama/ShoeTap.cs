/*
 * When a new touch hits an object tagged "Shoe", deactivates that object and plays this object's
 * sound.
 */
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
	public class ShoeTap : MonoBehaviour
	{
		RaycastHit _hit;

		void Update()
		{
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(ray, out _hit))
				{
					if (_hit.transform.tag == "Shoe")
					{
						// Once deactivated, the shoe no longer takes raycast hits, so each shoe
						// responds only once.
						_hit.transform.gameObject.SetActive(false);
						GetComponent<AudioSource>().Play();
					}
				}
			}
		}
	}
}
