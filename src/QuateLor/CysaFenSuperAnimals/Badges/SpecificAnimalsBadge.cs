/*
 * Badge earned by collecting a fixed list of animal numbers, counting each one the user holds.
 * Example: {3, 7, 12} with 3 and 12 collected gives 2 of 3.
 */
using System.Linq;
using QuateLor.CysaFenSuperAnimals.User;
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Badges
{
    //A badge that requires a certain animals to unlock
    public class SpecificAnimalsBadge : Badge
    {
        public int[] SpecificAnimals;

        public override int RequiredAnimalCount()
        {
            return SpecificAnimals.Length;
        }

        public override int CollectedAnimalCount(User.User user)
        {
            // Counts list entries, so a number listed twice counts twice here and in
            // RequiredAnimalCount.
            return SpecificAnimals.Count(user.IsAnimalCollected);
        }
    }
}
