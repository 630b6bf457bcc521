/*
 * Sets up and runs a diorama scene. Awake collects the children of the child named "Animals" into
 * Animals. Each frame, Update eases every entry of FlyingAnimals toward the FlyingTargets entry at
 * the same index. When a new touch hits an object tagged "DioramaAnimal", Update flips it, plays
 * its sound and reports the tap to the GameController.
 */
using UnityEngine;
using System.Collections.Generic;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
	public class Diorama : MonoBehaviour
	{
		public GameObject[] Animals;

		private GameObject AnimalContainer;

		private RaycastHit _hit;
		private GameController _gameController;


		/// <summary>
		/// Index-paired with FlyingTargets, so FlyingTargets must have at least as many entries.
		/// </summary>
		public List<GameObject> FlyingAnimals = new List<GameObject>();
		public List<GameObject> FlyingTargets = new List<GameObject>();

		#region unity callbacks

		/// <summary>
		/// Initialize
		/// </summary>
		public void Awake()
		{
			_gameController = Object.FindObjectOfType<GameController>();

			// If several children are named "Animals", the last one found wins. The code needs at
			// least one, because AnimalContainer is dereferenced right after the loop.
			for (int i = 0; i < transform.childCount; i++)
			{
				if (transform.GetChild(i).name == "Animals")
				{
					AnimalContainer = transform.GetChild(i).gameObject;
				}
			}
			Animals = new GameObject[AnimalContainer.transform.childCount];

			for (int i = 0; i < AnimalContainer.transform.childCount; i++)
			{
				Animals[i] = AnimalContainer.transform.GetChild(i).gameObject;
			}
		}

		private void Update()
		{
			for (int i = 0; i < FlyingAnimals.Count; i++)
			{
				Vector3 start = FlyingAnimals[i].transform.position;
				Vector3 end = FlyingTargets[i].transform.position;
				FlyingAnimals[i].transform.position = Vector3.Lerp(start, end, Time.deltaTime);
			}

			// Only the first touch, and only on the frame it begins, counts as a tap, so holding a
			// finger down does not repeat it.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				if (Physics.Raycast(ray, out _hit))
                {
					if (_hit.transform.tag == "DioramaAnimal")
                    {
						// The hit object must carry both an Animator with a "Flip" trigger and an
						// AudioSource.
						_hit.transform.gameObject.GetComponent<Animator>().SetTrigger("Flip");
						_hit.transform.gameObject.GetComponent<AudioSource>().Play();
						_gameController.DioramaAnimalTapped();
					}
                }
			}
		}

		#endregion
	}
}
