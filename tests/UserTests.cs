/*
 * Tests the User class: collecting animals and badges, marking them viewed, receiving and spending
 * hearts, and keeping progress across a new User on the same PlayerPrefs file. Parallel test runs
 * are turned off because the tests change static Engine and PlayerPrefs state.
 */
using System.IO;
using QuateLor.CysaFenSuperAnimals.User;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class UserTests
    {
        public UserTests()
        {
            // xUnit builds a new instance for each test, so every test starts after a fresh
            // Engine.Reset.
            Engine.Reset();
        }

        [Fact]
        public void CollectedCardsAreNewUntilSeenAndCountOnce()
        {
            var user = new User(false);
            user.AddAnimalToCollection(7);
            user.AddAnimalToCollection(3);
            // The repeated 7 adds no second entry, and first-added order is kept, giving [7, 3]
            // with both still new.
            user.AddAnimalToCollection(7);

            Assert.Equal(new[] { 7, 3 }, user.CollectedAnimals);
            Assert.Equal(2, user.GetNewAnimalCount());

            user.MarkAnimalAsViewed(7);
            Assert.False(user.IsAnimalNew(7));
            Assert.True(user.IsAnimalNew(3));
            Assert.True(user.IsAnimalCollected(7));
            Assert.Equal(1, user.GetNewAnimalCount());
        }

        [Fact]
        public void BadgesAreNewUntilSeen()
        {
            var user = new User(false);
            user.AddBadgeToCollection(16);
            // The repeated add leaves one badge, so the new-badge count is 1.
            user.AddBadgeToCollection(16);

            Assert.True(user.IsBadgeNew(16));
            Assert.Equal(1, user.GetNewBadgeCount());
            user.MarkBadgeAsViewed(16);
            Assert.False(user.IsBadgeNew(16));
            Assert.True(user.IsBadgeCollected(16));
            Assert.Empty(user.NewBadges);
        }

        [Fact]
        public void AHeartIsHeldFromThePhotoUntilGiven()
        {
            var user = new User(false);
            Assert.False(user.HasBig5Heart(4));

            user.ReceivedBig5Heart(4);
            Assert.True(user.HasBig5Heart(4));
            Assert.False(user.HasBig5Heart(13));

            // Giving the heart clears it, so HasBig5Heart turns false again.
            user.UsedBig5Heart(4);
            Assert.False(user.HasBig5Heart(4));
        }

        [Fact]
        public void ProgressSurvivesANewUserOnTheSamePrefsFile()
        {
            string file = Path.GetTempFileName();
            // GetTempFileName creates the file, and deleting it starts the prefs from a missing
            // file.
            File.Delete(file);
            PlayerPrefs.Use(file);
            var user = new User(false);
            user.AddAnimalToCollection(5);
            user.MarkAnimalAsViewed(5);
            user.AddAnimalToCollection(9);
            user.AddBadgeToCollection(16);
            user.ReceivedBig5Heart(15);
            user.ClickedLetsGo();
            user.InteractedWith3DAnimal();

            // Reopening the same file lets a new User load the saved state: 5 was viewed, so only
            // 9 stays new.
            PlayerPrefs.Use(file);
            var again = new User(false);
            Assert.Equal(new[] { 5, 9 }, again.CollectedAnimals);
            Assert.Equal(new[] { 9 }, again.NewAnimals);
            Assert.True(again.IsBadgeNew(16));
            Assert.True(again.HasBig5Heart(15));
            Assert.True(again.HasClickedLetsGo);
            Assert.True(again.HasInteractedWith3DAnimal);
            Assert.False(again.HasClickedReward);

            PlayerPrefs.Use(file);
            // A User built with true has no collected animals, even though this file holds 5 and
            // 9.
            Assert.Empty(new User(true).CollectedAnimals);
            File.Delete(file);
        }
    }
}
