/*
 * Shows either a diorama or its locked placeholder for one badge. Awake finds the GameController,
 * and Start picks the badge whose Name equals this GameObject's name. Activate then checks whether
 * the user has earned that badge, loads and instantiates the matching prefab from Resources, and
 * mounts it under this object. Activate relies on Start having already set the badge.
 */
using UnityEngine;
using System.Linq;

using QuateLor.CysaFenSuperAnimals;
using QuateLor.CysaFenSuperAnimals.Badges;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
	public class DioramaController : MonoBehaviour
	{
		#region fields

		GameController _gameController;
		GameObject _diorama;

		Badge _badge;

		[SerializeField] string m_DioramaPrefabResourcePath;
		[SerializeField] string m_LockedPrefabResourcePath;

		#endregion

		#region properties

		public bool Unlocked { get; private set; }

		public Badge Badge { get { return _badge; } }

		#endregion

		#region unity callbacks

		public void Awake()
		{
			_gameController = Object.FindObjectOfType<GameController>();
		}

		public void Start()
		{
			// First throws if no badge has this object's name, so the GameObject name must match a
			// badge exactly.
			_badge = _gameController.GetBadges().First(x => x.Name == this.gameObject.name);
		}

		#endregion

		#region public functions

		public void Activate()
		{
			// Unlocked is recomputed on each call, so it reflects the award state at that moment.
			// Each call also adds another child instance.
			Unlocked = _badge.IsBadgeAwarded(_gameController.User);

			GameObject dioramaObject;

			if (Unlocked)
			{
				GameObject dioramaPrefab = Resources.Load<GameObject>(m_DioramaPrefabResourcePath);
				dioramaObject = Object.Instantiate(dioramaPrefab);
			}
			else
			{
				GameObject lockedPrefab = Resources.Load<GameObject>(m_LockedPrefabResourcePath);
				dioramaObject = Object.Instantiate(lockedPrefab);
				// The locked prefab must carry a LockedDisplayController, which is given the badge
				// and user to show progress.
				dioramaObject.GetComponent<LockedDisplayController>().
					Init(_badge, _gameController.User);
			}

			dioramaObject.transform.SetParent(this.transform);
			// The scale and position are reset after parenting, so the instance sits at this
			// object's origin at unit scale.
			dioramaObject.transform.localScale = Vector3.one;
			dioramaObject.transform.localPosition = Vector3.zero;
		}

		#endregion
	}
}
