/*
 * Tests behaviour that spans screens: the shared buttons and back key, the notification bubbles
 * and sparkles, the idle help, the order of analytics lines, progress kept across starts, the Get
 * Book button, and timed fades. A User created after Session.Prefs writes to the prefs file, which
 * is how cards and badges are set up before a Session loads them. Some tests build a second
 * Session on the same file to check what a new start reads back.
 */
using System.IO;
using QuateLor.CysaFenSuperAnimals.User;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ThroughoutTests
    {
        [Fact]
        public void SharedButtonsSwitchScreensAndSpritesAndTheBackKeyClosesGoesBackOrQuits()
        {
            var session = new Session();
            // On the collection screen the Back button shows and the Collection button takes its
            // active sprite.
            string collection = session.Run(Session.ToScanner + "click Collection\nshow Shared UI");
            Assert.Contains("Shared UI/Back: sprite Back; button", collection);
            Assert.Contains("Shared UI/Scan: sprite Scan Inactive", collection);
            Assert.Contains("Shared UI/Collection: sprite Collection Active", collection);

            string rewards = session.Run("click Rewards\nwait 0.1\nshow Shared UI");
            Assert.Contains("analytics screen: Rewards Screen", rewards);
            Assert.Contains("Shared UI/Rewards: sprite Rewards Active", rewards);
            Assert.Contains("Shared UI/Collection: sprite Collection Inactive", rewards);

            // Back from Rewards returns to the scanner, where the Back button is hidden.
            string scanner = session.Run("click Back\nwait 0.1\nshow Shared UI");
            Assert.Contains("analytics screen: Scan Screen - Looking For Card", scanner);
            Assert.Contains("Shared UI/Scan: sprite Scan Active", scanner);
            Assert.DoesNotContain("Shared UI/Back", scanner);

            // The back key closes the help overlay first.
            Assert.DoesNotContain("Get Cards Screen(Clone)", session.Run("click Help\nback\nshow Overlays"));
            // From a category, back goes to the collection, then to the scanner, and from the
            // scanner it quits.
            Assert.Contains("analytics screen: Collection Screen", session.Run("click Collection\nclick Fastest Deck\nwait 2\nback\nwait 0.1"));
            Assert.Contains("analytics screen: Scan Screen - Looking For Card", session.Run("back\nwait 0.1"));
            Assert.Contains("quit", session.Run("back"));
        }

        [Fact]
        public void BubblesCountTheNewCardsAndBadgesAndTheirButtonsSparkleEveryFourSeconds()
        {
            string prefs = Session.Prefs(new[] { 1 });
            // Cards 9 and 12 are added unviewed, so the collection bubble counts 2; badge 16 was
            // viewed in Prefs, so Rewards shows no bubble.
            new User(false).AddAnimalToCollection(9);
            new User(false).AddAnimalToCollection(12);
            var session = new Session(prefs: prefs);

            string shown = session.Run("wait 3.9\nshow Shared UI");
            Assert.Contains("Collection/Notification/Bubble/Count: text \"2\"", shown);
            Assert.DoesNotContain("Rewards/Notification/Bubble", shown);
            Assert.DoesNotContain("Sparkle: animator Sparkle", shown);

            // At 4.1 s the Collection button sparkles, while the Rewards sparkle's line ends with
            // no trigger name.
            string sparkled = session.Run("wait 0.2\nshow Shared UI");
            Assert.Contains("Collection/Sparkle: animator Sparkle", sparkled);
            Assert.Contains("Rewards/Sparkle: animator\n", sparkled);
        }

        [Fact]
        public void AfterFiveIdleSecondsTheHelpTypesInTheHandsPointAndATouchDismissesIt()
        {
            var session = new Session(prefs: Session.Prefs(new[] { 7 }));
            // Card 7 is owned, so scanning shows the animal; 4.9 s idle is not yet enough for the
            // help.
            session.Run("wait 5\nclick Lets Go\nscan 007\nwait 4.9");
            Assert.DoesNotContain("SlideIn", session.Run("show Help Dialog"));

            // By 6.4 s the dialog has slid in and the hands point, but the text is still being
            // typed.
            string typing = session.Run("wait 1.5\nshow Shared UI");
            Assert.Contains("Help Dialog: animator SlideIn", typing);
            Assert.Contains("Helping Hands: animator Tap", typing);
            Assert.DoesNotContain("Tap the animal to learn more about it.", typing);
            Assert.Contains("Help Text: text \"Tap the animal to learn more about it.\"", session.Run("wait 3\nshow Help Dialog"));

            // A touch slides the dialog out.
            Assert.Contains("Help Dialog: animator SlideOut", session.Run("tap Action\nshow Help Dialog"));
        }

        [Fact]
        public void EachScreenChangeAndEventIsReportedToAnalytics()
        {
            string played = new Session().Run(Session.ToScanner + "scan 011\nwait 0.2\nclick Action\nwait 0.2\nclick Collection\nwait 0.1");
            string[] expected =
            {
                "analytics screen: Start Screen",
                "analytics screen: Get Cards Help Screen",
                "analytics screen: Scan Screen - Looking For Card",
                "analytics event: Scanner Events / Card Scanned / 011 / 1",
                "analytics screen: Scan Screen - Viewing Card Pack",
                "analytics event: Scanner Events / Card Pack Tapped / 011 / 1",
                "analytics screen: Scan Screen - Viewing 2D Animal"
            };
            // Each search starts from the previous match, so every line must come after the one
            // before; a missing line fails with its own text as the message.
            int at = 0;
            foreach (string line in expected)
            {
                at = played.IndexOf(line, at);
                Assert.True(at >= 0, line);
            }
            Assert.DoesNotContain("analytics screen: Collection Screen", played);
        }

        [Fact]
        public void ProgressIsKeptAcrossStartsWithAPrefsFile()
        {
            string prefs = Path.GetTempFileName();
            File.Delete(prefs);
            // A new player scans 004 and opens its pack; twelve seconds cover the card joining and
            // the first badge.
            new Session(prefs: prefs).Run(Session.ToScanner + "scan 004\nwait 0.2\nclick Action\nwait 12");

            var again = new Session(prefs: prefs);
            // The second start skips the help, counts the new card and badge on the bubbles, and
            // shows the Lion at once, since card 4 is now owned.
            string shown = again.Run("wait 5\nclick Lets Go\nwait 0.1\nshow Shared UI\nshow Overlays\nscan 004\nwait 0.2\nshow Image Targets/004");
            Assert.Contains("Collection/Notification/Bubble/Count: text \"1\"", shown);
            Assert.Contains("Rewards/Notification/Bubble/Count: text \"1\"", shown);
            Assert.DoesNotContain("Get Cards Screen(Clone)", shown);
            Assert.Contains("Image Targets/004/Lion(Clone)", shown);
            File.Delete(prefs);
        }

        [Fact]
        public void TheGetBookButtonOpensTheInstalledAppOrElseItsWebPage()
        {
            const string toGetBook = "wait 5\nclick Lets Go\nclick Rewards\nwait 0.1\nclick Badge 17/Reward\nwait 0.2\nclick Get The Book";
            Assert.Contains("open url: https://www.example.com/animal-book", new Session(prefs: RewardEarned()).Run(toGetBook));

            // With the app's package listed as installed, the app is launched and no page opens.
            string launched = new Session(prefs: RewardEarned(), installed: "com.example.animalbook").Run(toGetBook);
            Assert.Contains("launch app: com.example.animalbook", launched);
            Assert.DoesNotContain("open url", launched);
        }

        /// <summary>
        /// Owns the three Fastest cards and holds badge 17, viewed, so its reward button is ready
        /// on Rewards.
        /// </summary>
        private static string RewardEarned()
        {
            string prefs = Session.Prefs(new[] { 1, 2, 3 });
            var user = new User(false);
            user.AddBadgeToCollection(17);
            user.MarkBadgeAsViewed(17);
            return prefs;
        }

        [Fact]
        public void FadesAndTheScaleOutEaseOverTheirTimeAndTheBillboardFacesTheCamera()
        {
            var session = new Session(prefs: Session.Prefs(new[] { 4 }));
            session.Run("wait 5\nclick Lets Go\nscan 004\nwait 0.1");
            // The name tag faces the camera: its forward z is -1 to three decimals.
            Assert.Equal(-1f, GameObject.Find("Name Tag").transform.forward.z, 3);

            // With only card 4 owned the Fastest diorama is locked; 0.5 s after scanning, its lock
            // glow is part-way through fading, and 3 s later fully clear.
            session.Run("lose 004\nscan Fastest\nwait 0.5");
            float glowing = GameObject.Find("Lock Glow").GetComponent<Renderer>().material.color.a;
            session.Run("wait 3");
            Assert.InRange(glowing, 0.2f, 0.5f);
            Assert.Equal(0f, GameObject.Find("Lock Glow").GetComponent<Renderer>().material.color.a);

            session = new Session();
            // As a new player, card 010 earns the first badge; 0.5 s after Action the shine is
            // mid-fade, and 1.5 s later gone.
            session.Run(Session.ToScanner + "scan 010\nwait 0.2\nclick Action\nwait 0.5");
            float shining = GameObject.Find("Shine").GetComponent<CanvasRenderer>().GetColor().a;
            session.Run("wait 1.5");
            Assert.InRange(shining, 0.5f, 0.8f);
            Assert.Equal(0f, GameObject.Find("Shine").GetComponent<CanvasRenderer>().GetColor().a);

            session.Run("wait 3.8");
            // The wood sign is part-way through scaling, at an x scale from 0.5 to 0.9, and 1.5 s
            // later reaches 1.
            Assert.InRange(GameObject.Find("Wood Sign").transform.localScale.x, 0.5f, 0.9f);
            session.Run("wait 1.5");
            Assert.Equal(1f, GameObject.Find("Wood Sign").transform.localScale.x);
        }
    }
}
