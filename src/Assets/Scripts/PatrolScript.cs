/*
 * Moves this object back and forth between two waypoint transforms. Start aims it at WP1 first,
 * Update eases its local position toward whichever waypoint is not yet reached, and OnTriggerEnter
 * swaps the target when it touches a collider named "WP1" or "WP2".
 */
using UnityEngine;

namespace Assets.Scripts
{
	public class PatrolScript : MonoBehaviour
	{
		public Transform WP1;
		public Transform WP2;
		public Transform Patroller;
		public bool WP1Reached = false;
		public bool WP2Reached = false;


		// Use this for initialization
		void Start()
		{
			Patroller = GetComponent<Transform>();
			WP1Reached = false;
			// Marking WP2 as reached makes the first leg head toward WP1.
			WP2Reached = true;
		}

		// Update is called once per frame
		void Update()
		{
			if (WP1Reached == false)
			{
				// Lerp by deltaTime covers only a fraction of the remaining gap each frame, about
				// 1.7% at 60 fps. So the object slows as it nears the waypoint, and arrival
				// depends on the trigger firing rather than on reaching the exact position.
				Patroller.localPosition = Vector3.Lerp(Patroller.localPosition, WP1.localPosition, Time.deltaTime);
			}
			if (WP2Reached == false)
			{
				Patroller.localPosition = Vector3.Lerp(Patroller.localPosition, WP2.localPosition, Time.deltaTime);
			}

		}

		private void OnTriggerEnter(Collider coll)
		{
			Debug.Log("Collision + " + coll);

			// The switch matches on object names, so other colliders leave the current target
			// unchanged.
			switch (coll.gameObject.name)
			{
				case "WP1":
					Debug.Log("Got here");
					WP1Reached = true;
					WP2Reached = false;
					break;
				case "WP2":
					WP1Reached = false;
					WP2Reached = true;
					break;
			}
		}
	}
}
