/*
 * Counts toward a badge every animal the user has collected, against a fixed CardCount. Example:
 * CardCount 10 with 10 collected animals awards it.
 */
using QuateLor.CysaFenSuperAnimals.User;
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.Badges
{
    //A badge that requires a certain animal count to unlock
    public class AnimalCountBadge : Badge
    {
        public int CardCount;

        public override int RequiredAnimalCount()
        {
            return CardCount;
        }

        public override int CollectedAnimalCount(User.User user)
        {
            return user.CollectedAnimals.Count;
        }
    }
}
