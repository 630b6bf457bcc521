/*
 * Base for badge assets: subclasses report required and collected counts, and IsBadgeAwarded
 * compares them. Example: required 5 and collected 5 or 6 gives true, collected 4 gives false.
 */
using QuateLor.CysaFenSuperAnimals.User;
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Badges
{
    public abstract class Badge : ScriptableObject
    {
        public int Number;
        public string Name;
        public string Caption;
        public string Description;
        public Sprite LockedSprite;
        public Sprite UnlockedSprite;

        public bool IsBadgeAwarded(User.User user)
        {
            return CollectedAnimalCount(user) >= RequiredAnimalCount();
        }

        public abstract int RequiredAnimalCount();
        public abstract int CollectedAnimalCount(User.User user);
    }
}
