/*
 * Checks game rules on plain objects: when a badge counts as awarded, and how a card steps through
 * its facts.
 */
using System.Linq;
using QuateLor.CysaFenSuperAnimals.Animals;
using QuateLor.CysaFenSuperAnimals.Badges;
using QuateLor.CysaFenSuperAnimals.Collection;
using QuateLor.CysaFenSuperAnimals.User;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class RulesTests
    {
        public RulesTests()
        {
            Engine.Reset();
        }

        [Fact]
        public void BadgesAreAwardedWhenTheCollectedCountMeetsTheRequiredOne()
        {
            var rookie = Resources.Load<Badge>("Badges/16");
            var fastest = Resources.Load<Badge>("Badges/17");
            var user = new User(false);
            // A single card earns the rookie badge 16, but the Fastest badge 17 needs its own
            // animals.
            user.AddAnimalToCollection(1);
            Assert.True(rookie.IsBadgeAwarded(user));
            Assert.False(fastest.IsBadgeAwarded(user));

            // Animal 5 is not a Fastest animal, so after 1, 5 and 2 the Fastest count is 2; adding
            // 3 makes it award.
            user.AddAnimalToCollection(5);
            user.AddAnimalToCollection(2);
            Assert.True(rookie.IsBadgeAwarded(user));
            Assert.Equal(2, fastest.CollectedAnimalCount(user));
            user.AddAnimalToCollection(3);
            Assert.True(fastest.IsBadgeAwarded(user));
        }

        [Fact]
        public void TheCardScreenStepsThroughEveryFactAndWrapsToTheFirst()
        {
            var card = new CardScreenCard { Animal = Resources.Load<Animal>("Animals/001") };
            // Each read of NextFactIndex advances it; animal 001 has four facts, so six reads give
            // 0 to 3, then wrap to 0 and 1.
            Assert.Equal(new[] { 0, 1, 2, 3, 0, 1 }, Enumerable.Range(0, 6).Select(_ => card.NextFactIndex));
        }
    }
}
