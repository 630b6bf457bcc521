/*
 * The player's progress, read from PlayerPrefs when it is made and saved at every change: the
 * animals collected (in order) and those not yet seen, the badges collected and those not yet
 * seen, whether Let's Go, a reward and a 3D animal were ever pressed, and the Big Five hearts won
 * by a photo and not yet given.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using UnityEngine;

namespace QuateLor.CysaFenSuperAnimals.User
{
    /// <summary>
    /// PlayerPrefs is read only in the constructor and in the flag properties. Every change
    /// rewrites all five lists from this object's memory, so if two User objects are alive
    /// together, the last one to save decides all five lists.
    /// </summary>
    public class User
    {
        #region Constants
        /// <summary>
        /// These strings are the PlayerPrefs keys the progress is stored under; renaming one leaves
        /// progress saved under the old key unread.
        /// </summary>
        private const string CollectedAnimalsKey = "CollectedAnimals";
        private const string NewAnimalsKey = "NewAnimals";
        private const string CollectedBadgesKey = "CollectedBadges";
        private const string NewBadgesKey = "NewBadges";
        private const string Big5HeartsKey = "Big5Hearts";
        private const string ClickedLetsGoKey = "ClickedLetsGo";
        private const string ClickedRewardKey = "ClickedReward";
        private const string InteractedWith3DAnimalKey = "InteractedWith3DAnimal";
        #endregion

        #region Fields
        /// <summary>
        /// In this class a number enters _newAnimals only together with _collectedAnimals (in
        /// AddToCollection), and viewing removes it from _newAnimals alone, so the unseen animals
        /// stay a part of the collected ones; the badge lists work the same way.
        /// </summary>
        private readonly List<int> _collectedAnimals;
        private readonly List<int> _newAnimals;
        private readonly List<int> _collectedBadges;
        private readonly List<int> _newBadges;
        /// <summary>
        /// These are the animal numbers whose heart was won and not yet used, each at most once
        /// because ReceivedBig5Heart checks first.
        /// </summary>
        private readonly List<int> _big5Hearts;
        #endregion

        /// <summary>Reads the saved progress; with clearProgress the player starts anew.</summary>
        public User(bool clearProgress)
        {
            if (clearProgress)
            {
                // DeleteAll clears every key, the three flags included, and Save makes the cleared
                // state last before the lists below are read back as empty.
                PlayerPrefs.DeleteAll();
                PlayerPrefs.Save();
            }

            _collectedAnimals = ReadList(CollectedAnimalsKey);
            _newAnimals = ReadList(NewAnimalsKey);
            _collectedBadges = ReadList(CollectedBadgesKey);
            _newBadges = ReadList(NewBadgesKey);
            _big5Hearts = ReadList(Big5HeartsKey);
        }

        #region Properties
        /// <summary>
        /// AsReadOnly gives a wrapper over the live list, so callers cannot change it but see later
        /// additions and removals through it.
        /// </summary>
        public ReadOnlyCollection<int> CollectedAnimals { get { return _collectedAnimals.AsReadOnly(); } }
        public ReadOnlyCollection<int> NewAnimals { get { return _newAnimals.AsReadOnly(); } }
        public ReadOnlyCollection<int> NewBadges { get { return _newBadges.AsReadOnly(); } }

        /// <summary>
        /// GetInt gives 0 for a key never set, so each flag reads false until its setter runs.
        /// </summary>
        public bool HasClickedLetsGo { get { return PlayerPrefs.GetInt(ClickedLetsGoKey) == 1; } }
        public bool HasClickedReward { get { return PlayerPrefs.GetInt(ClickedRewardKey) == 1; } }
        public bool HasInteractedWith3DAnimal { get { return PlayerPrefs.GetInt(InteractedWith3DAnimalKey) == 1; } }
        #endregion

        #region Animals
        public bool IsAnimalCollected(int number) { return _collectedAnimals.Contains(number); }
        public bool IsAnimalNew(int number) { return _newAnimals.Contains(number); }
        public int GetNewAnimalCount() { return _newAnimals.Count; }

        /// <summary>
        /// Adding 7 to a collection of [3] gives collected [3, 7], marks 7 as unseen too, and saves
        /// "3,7"; adding 7 again does nothing.
        /// </summary>
        public void AddAnimalToCollection(int number) { AddToCollection(_collectedAnimals, _newAnimals, number); }
        public void MarkAnimalAsViewed(int number) { Remove(_newAnimals, number); }
        #endregion

        #region Badges
        public bool IsBadgeCollected(int number) { return _collectedBadges.Contains(number); }
        public bool IsBadgeNew(int number) { return _newBadges.Contains(number); }
        public int GetNewBadgeCount() { return _newBadges.Count; }

        public void AddBadgeToCollection(int number) { AddToCollection(_collectedBadges, _newBadges, number); }
        public void MarkBadgeAsViewed(int number) { Remove(_newBadges, number); }
        #endregion

        #region Big Five hearts
        public bool HasBig5Heart(int animalNumber) { return _big5Hearts.Contains(animalNumber); }

        /// <summary>A photo of a Big Five animal wins its heart, one at a time.</summary>
        public void ReceivedBig5Heart(int animalNumber)
        {
            if (!HasBig5Heart(animalNumber))
            {
                _big5Hearts.Add(animalNumber);
                Save();
            }
        }

        public void UsedBig5Heart(int animalNumber) { Remove(_big5Hearts, animalNumber); }
        #endregion

        #region Flags
        public void ClickedLetsGo() { SetFlag(ClickedLetsGoKey); }
        public void ClickedReward() { SetFlag(ClickedRewardKey); }
        public void InteractedWith3DAnimal() { SetFlag(InteractedWith3DAnimalKey); }

        /// <summary>
        /// A flag is only ever set to 1 and saved at once; nothing here clears it except DeleteAll
        /// in the constructor.
        /// </summary>
        private static void SetFlag(string key)
        {
            PlayerPrefs.SetInt(key, 1);
            PlayerPrefs.Save();
        }
        #endregion

        #region Storage
        private static List<int> ReadList(string key)
        {
            // The saved text "3,7" reads back as [3, 7]; a missing key gives "", which
            // RemoveEmptyEntries turns into an empty list; an entry that is not a number makes
            // int.Parse throw.
            return PlayerPrefs.GetString(key).Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(int.Parse).ToList();
        }

        /// <summary>A number not yet collected joins the collection as unseen; a second one changes nothing.</summary>
        private void AddToCollection(List<int> collected, List<int> unseen, int number)
        {
            if (!collected.Contains(number))
            {
                collected.Add(number);
                unseen.Add(number);
                Save();
            }
        }

        private void Remove(List<int> numbers, int number)
        {
            // List.Remove drops the first match and reports whether it found one, so an absent
            // number causes no write.
            if (numbers.Remove(number))
            {
                Save();
            }
        }

        private void Save()
        {
            // All five lists are written on every change, whichever one changed; string.Join turns
            // [3, 7] into "3,7" and an empty list into "", the forms ReadList reads back.
            PlayerPrefs.SetString(CollectedAnimalsKey, string.Join(",", _collectedAnimals));
            PlayerPrefs.SetString(NewAnimalsKey, string.Join(",", _newAnimals));
            PlayerPrefs.SetString(CollectedBadgesKey, string.Join(",", _collectedBadges));
            PlayerPrefs.SetString(NewBadgesKey, string.Join(",", _newBadges));
            PlayerPrefs.SetString(Big5HeartsKey, string.Join(",", _big5Hearts));
            PlayerPrefs.Save();
        }
        #endregion
    }
}
