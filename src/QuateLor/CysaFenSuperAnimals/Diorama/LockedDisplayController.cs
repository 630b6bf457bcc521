/*
 * Fills in the placeholder shown for a locked diorama. Init records the badge number and writes
 * the user's progress toward that badge into ProgressText.
 */
using UnityEngine;

using QuateLor.CysaFenSuperAnimals.Badges;
using QuateLor.CysaFenSuperAnimals.User;

namespace QuateLor.CysaFenSuperAnimals.Diorama
{
	public class LockedDisplayController : MonoBehaviour
	{

		public int BadgeNumber { get; private set; }

		public SpriteRenderer Background;
		public TextMesh ProgressText;

		public void Init(Badge badge, User.User user)
		{
			BadgeNumber = badge.Number;

			int collectedCount = badge.CollectedAnimalCount(user);
			int requiredCount = badge.RequiredAnimalCount();

			SetProgressText(collectedCount, requiredCount);
		}

		public void SetProgressText(int collectedCount, int requiredCount)
		{
			// For example, 2 collected of 5 required shows "2 of 5".
			ProgressText.text = collectedCount + " of " + requiredCount;
		}
	}
}
