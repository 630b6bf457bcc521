/*
 * Drives the collection screens through Session commands and checks the printed scene: decks, a
 * category's twelve places, the swiping card screen, and the rewards screen's badges.
 * Session.Prefs points PlayerPrefs at the file it returns, so a User created after it and before
 * the Session writes into that same file. That is how a card is added without being marked viewed,
 * so that it counts as new. Each Run returns only what was printed since the previous Run and
 * fails on any error line.
 */
using QuateLor.CysaFenSuperAnimals.User;
using Xunit;

namespace Tests
{
    public class CollectionTests
    {
        /// <summary>A player with the Fastest three seen and the Cape Buffalo new.</summary>
        private static Session FastestSeenBuffaloNew(string language = null)
        {
            string prefs = Session.Prefs(new[] { 1, 2, 3 });
            // Animal 13 is added without MarkAnimalAsViewed, so it stays new; this must come after
            // Prefs and before the Session reads the file.
            new User(false).AddAnimalToCollection(13);
            var session = new Session(language, prefs);
            // Waits out the splash, presses Let's Go and opens the collection screen.
            session.Run("wait 5\nclick Lets Go\nclick Collection\nwait 0.1");
            return session;
        }

        [Fact]
        public void DecksShowTheirNewestThreeCardsAndProgressAndNewDecksAnimate()
        {
            var session = FastestSeenBuffaloNew();
            string fastest = session.Run("show Fastest Deck");
            // With every Fastest card seen, the deck's animator is off.
            Assert.Contains("Fastest Deck: animator (off); button", fastest);
            Assert.Contains("Card 1: sprite Springbok Card", fastest);
            // Card 1 shows the Springbok and Card 3 the Cheetah, which DataTests shows is animal
            // 1, the first card added.
            Assert.Contains("Card 3: sprite Cheetah Card", fastest);
            Assert.Contains("Progress: text \"3 /12\"", fastest);

            // The Toughest deck holds only the new Cape Buffalo, so its animator runs, only one
            // card slot is filled and progress reads 1 of 12.
            string toughest = session.Run("show Toughest Deck");
            Assert.Contains("Toughest Deck: animator; button", toughest);
            Assert.DoesNotContain("animator (off)", toughest);
            Assert.DoesNotContain("Card 2", toughest);
            Assert.Contains("Progress: text \"1 /12\"", toughest);

            Assert.Contains("analytics screen: Category Screen - Toughest", session.Run("click Toughest Deck\nwait 0.1"));
        }

        [Fact]
        public void ACategoryShowsItsTwelvePlacesAndNewCardsAnimateThenCountAsSeen()
        {
            var session = FastestSeenBuffaloNew();
            // The two-second wait covers the move into the category; the notification is shown to
            // check whether the collection bubble still counts a new card.
            string category = session.Run("click Toughest Deck\nwait 2\nshow Toughest Category\nshow Collection/Notification");
            // The Buffalo sits in Place 2 and still animates as new, while empty places show the
            // Empty Card sprite with their animator off.
            Assert.Contains("Place 2: sprite Cape Buffalo Card; animator; button", category);
            Assert.Contains("Place 1: sprite Empty Card; animator (off); button", category);
            Assert.Contains("Place 12/Number: text \"12\"", category);
            // No Count line means the bubble is cleared: opening the category counts its new card
            // as seen.
            Assert.DoesNotContain("Count", category);

            // A click on an empty place plays the error sound.
            Assert.Contains("Button Error", session.Run("click Place 5"));
            string opened = session.Run("click Place 2\nwait 0.1");
            // The event names the animal by its three-digit number, here 013 for the Cape Buffalo.
            Assert.Contains("analytics event: Collection Events / Card Selected / 013 / 1", opened);
            Assert.Contains("analytics screen: Card Screen - Toughest", opened);
        }

        [Fact]
        public void TheCardScreenScrollsToTheChosenCardPlaysItSoundStepsItsFactsAndSnaps()
        {
            var session = FastestSeenBuffaloNew("Polish");
            string cards = session.Run("click Fastest Deck\nwait 2\nclick Place 3\nwait 2\nshow Fastest Cards");
            // Place 3 scrolls the card strip to -1400, two steps of the 700 seen in the snap
            // below.
            Assert.Contains("Fastest Cards/Scroll: scrolled to (-1400, 0)", cards);
            Assert.Contains("Springbok/Did You Know/Fact: text \"Biega z prędkością 90 km/h.\"", cards);

            Assert.Contains("Springbok/Sound Springbok Sound", session.Run("click Springbok"));
            // Tapping Did You Know reports the tap and moves the card on to its next fact.
            string fact = session.Run("click Springbok/Did You Know\nshow Springbok/Did You Know");
            Assert.Contains("analytics event: Collection Events / Fact Tapped / 003 / 1", fact);
            Assert.Contains("Fact: text \"Podczas zabawy skacze wysoko w górę.\"", fact);

            // A drag of 450 to the right from -1400 leaves the strip at -950, which is 250 from
            // -700 and 450 from -1400, and it ends at -700.
            Assert.Contains("scrolled to (-700, 0)", session.Run("drag Fastest Cards/Scroll 450 0\nshow Fastest Cards/Scroll"));
        }

        [Fact]
        public void NewBadgesFlyInTheChiefRangerIsAnnouncedAndARewardLooksForItsPage()
        {
            // Every card except 3 is owned, so scanning 003 completes both the Fastest badge 17
            // and the fifteen-card badge 21 at once.
            var session = new Session(prefs: Session.Prefs(new[] { 1, 2, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 }));
            // The 4.5 s wait after Action is past the four seconds a card takes to join the
            // collection.
            session.Run("wait 5\nclick Lets Go\nscan 003\nwait 0.5\nclick Action\nwait 4.5\nlose 003");
            string before = session.Run("click Rewards\nwait 0.1\nshow Rewards Screen");
            Assert.Contains("Badge 17/Progress/Progress Text: text \"3 / 3\"", before);
            Assert.Contains("Badge 21/Progress/Progress Text: text \"15 / 15\"", before);
            Assert.Contains("New Badge(Clone)/Image: sprite Fastest", before);

            // Twelve seconds later the badge has landed: progress gives way to a Reward button,
            // Badge 21 is named and announced, and the rewards bubble has no count left.
            string placed = session.Run("wait 12\nshow Rewards Screen\nshow Chief Ranger Notification\nshow Rewards/Notification");
            Assert.Contains("Badge 17/Progress/Progress Text: text \"Reward\"", placed);
            Assert.Contains("Badge 17/Reward: sprite Reward; button; animator", placed);
            Assert.Contains("Badge 21/Name: text \"Chief Ranger\"", placed);
            Assert.Contains("Chief Ranger Notification(Clone)/OK", placed);
            Assert.Contains("analytics screen: Final Badge Screen", placed);
            Assert.DoesNotContain("Count", placed);

            // OK dismisses the Chief Ranger notice before the reward is clicked.
            string reward = session.Run("click OK\nclick Badge 17/Reward\nwait 0.1\nshow Get Book Screen");
            Assert.Contains("analytics event: Rewards Events / Reward Button Tapped / 017 / 1", reward);
            Assert.Contains("Get Book Screen(Clone)/Get The Book", reward);
            // After Exit, ten idle seconds bring the help text, which points to the Fastest page.
            Assert.Contains("text \"Point the camera at the Fastest page of your book.\"", session.Run("click Exit\nwait 10\nshow Help Text"));
        }
    }
}
