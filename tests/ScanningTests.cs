/*
 * Plays the scanner through Session commands that scan and lose image targets, press the Action
 * button, take and share photos, drag a heart and tap diorama props, then checks the printed scene
 * and analytics lines. Tests without prefs start as a new player and reach the scanner through
 * ToScanner; the others build a prefs file that already owns the cards they need, so scanning
 * shows the animal without a pack. Waits are set against the game's own delays, so a wait just
 * short of a delay checks the state before it and a further wait checks it after.
 */
using QuateLor.CysaFenSuperAnimals.User;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ScanningTests
    {
        [Fact]
        public void ANewCardBurstsFromItsPackAndJoinsTheCollectionFourSecondsLater()
        {
            var session = new Session();
            // Half a second after a new card is scanned, its pack is placed under the image
            // target.
            Assert.Contains("Image Targets/007/Card Pack(Clone)", session.Run(Session.ToScanner + "scan 007\nwait 0.5\nshow Image Targets/007"));

            // At 3.9 s after Action the pack has burst with confetti and its sound, but the card
            // has not yet joined.
            string burst = session.Run("click Action\nwait 3.9\nshow Collection/Notification");
            Assert.Contains("particles: Scene/Image Targets/007/Card Pack(Clone)/Confetti 1", burst);
            Assert.Contains("Card Pack Tap", burst);
            Assert.DoesNotContain("Count", burst);

            // By 4.1 s the card has joined: the collection bubble counts 1, the 2D animal shows
            // its name, and the pack is gone.
            string joined = session.Run("wait 0.2\nshow Collection/Notification\nshow Image Targets/007");
            Assert.Contains("Count: text \"1\"", joined);
            Assert.Contains("Image Targets/007/007/Name: text \"Chimpanzee\"", joined);
            Assert.DoesNotContain("Card Pack(Clone)", joined);
        }

        [Fact]
        public void TheFirstBadgeBringsZandiWhoLeavesEarlyOnTheActionButton()
        {
            var session = new Session();
            // Card 001 earns a new player's first badge; by 4.1 s Zandi enters and the scan button
            // is switched off.
            string entered = session.Run(Session.ToScanner + "scan 001\nwait 0.5\nclick Action\nwait 4.1\nshow Shared UI");
            Assert.Contains("Zandi First Badge(Clone): sprite Zandi; animator Enter", entered);
            Assert.Contains("Shared UI/Scan: sprite Scan Active; button (off)", entered);

            Assert.Contains("Wood Sign", session.Run("wait 1.3\nshow Zandi"));
            // Action sends Zandi out early; 0.7 s later the exit runs and the rewards bubble
            // counts the badge.
            string left = session.Run("click Action\nwait 0.7\nshow Zandi\nshow Rewards/Notification");
            Assert.Contains("animator Exit", left);
            Assert.Contains("Count: text \"1\"", left);
            // The scan button works again 0.8 s after that.
            Assert.Contains("Shared UI/Scan: sprite Scan Active; button", session.Run("wait 0.8\nshow Shared UI/Scan"));
        }

        [Fact]
        public void ACollectedCardShowsItsTranslatedAnimalThatTwirlsOnTheActionButton()
        {
            // Card 7 is already collected, so scanning it shows the animal at once, in Polish.
            var session = new Session("Polish", Session.Prefs(new[] { 7 }));
            string shown = session.Run("wait 5\nclick Lets Go\nscan 007\nwait 0.5\nshow Image Targets/007");
            Assert.Contains("007/Name: text \"Szympans\"", shown);
            Assert.Contains("Fact: text \"", shown);
            // An English fact beginning with It would fail here.
            Assert.DoesNotContain("Fact: text \"It", shown);

            string twirled = session.Run("click Action\nshow Image Targets/007/007");
            Assert.Contains("analytics event: Scanner Events / Animal 2D Tapped / 007 / 1", twirled);
            Assert.Contains("007/007: animator 4", twirled);
            Assert.Contains("Sound: playing Chimpanzee Sound", twirled);
        }

        [Fact]
        public void ABigFiveCardShowsItsModelThatStepsThroughItsAnimationsAndEvents()
        {
            var session = new Session(prefs: Session.Prefs(new[] { 4 }));
            session.Run("wait 5\nclick Lets Go\nscan 004\nwait 0.5");
            // Each Action press moves the Lion model to its next animation trigger, 0 to 3, then
            // back to 0.
            foreach (string trigger in new[] { "0", "1", "2", "3", "0" })
            {
                Assert.Contains("Lion(Clone)/Model: animator " + trigger, session.Run("click Action\nshow Lion(Clone)/Model"));
            }

            // Sends animation events as the model's clips would: PlaySound 1 gives the second Lion
            // Call clip.
            string events = session.Run("event Model PlaySound 1\nevent Model ShowHeartParticles\nevent Model PlaySound 7");
            Assert.Contains("sound: Scene/Image Targets/004/Lion(Clone) Lion Call 2", events);
            Assert.Contains("particles: Scene/Image Targets/004/Lion(Clone)/Heart Particles", events);
            // Only one part after splitting on sound: may name Lion Call, so PlaySound 7 must not
            // play one.
            Assert.Single(events.Split("sound:"), part => part.Contains("Lion Call"));
        }

        [Fact]
        public void AfterTouchingTheAnimalThePhotoIsTakenAndWinsItsHeart()
        {
            var session = new Session(prefs: Session.Prefs(new[] { 15 }));
            // The Take Photo button stays hidden until the animal has been touched.
            Assert.DoesNotContain("Take Photo", session.Run("wait 5\nclick Lets Go\nscan 015\nwait 0.5\nshow Scanner Screen"));

            string photo = session.Run("click Action\nwait 0.2\nclick Take Photo\nwait 0.45");
            // 0.45 s after Take Photo the Flash image is checked at the peak of its fade, with
            // alpha 255.
            Assert.Equal(255f, GameObject.Find("Flash").GetComponent<UnityEngine.UI.Image>().color.a);
            // The other 0.55 s, a second after the tap, brings the shutter sound, the saved
            // screenshot and the share screen.
            photo += session.Run("wait 0.55");
            Assert.Contains("analytics event: Scanner Events / Animal 3D Picture Taken / 015 / 1", photo);
            Assert.Contains("Shutter Camera Shutter", photo);
            Assert.Contains("screenshot saved: CysaFen Super Animals/Big5.jpg", photo);
            Assert.Contains("analytics screen: Share Photo Screen", photo);
            Assert.Contains("Frame/Photo: sprite Big5", session.Run("show Share Photo Screen"));
            // Taking the photo wins the Big Five heart for animal 15.
            Assert.True(session.Game.Controller.User.HasBig5Heart(15));
        }

        [Fact]
        public void SharingSendsThePictureWithTheHashtagAndNoThanksClosesTheScreen()
        {
            var session = new Session(prefs: Session.Prefs(new[] { 15 }));
            session.Run("wait 5\nclick Lets Go\nscan 015\nwait 0.5\nclick Action\nclick Take Photo\nwait 1");
            string shared = session.Run("click Share\nshow Share Photo Screen");
            // This line is printed by the VoxelBusters stub, with the attached image's size; Share
            // also closes the screen.
            Assert.Contains("share sheet: #CysaFenSuperAnimals with image 1080x1920", shared);
            Assert.Contains("analytics event: Scanner Events / Animal 3D Picture Shared / 015 / 1", shared);
            Assert.DoesNotContain("Share Photo Screen(Clone)", shared);

            // Another photo is taken so the screen opens a second time.
            session.Run("wait 0.2\nclick Take Photo\nwait 1");
            string declined = session.Run("click No Thanks\nshow Share Photo Screen");
            Assert.DoesNotContain("share sheet", declined);
            Assert.DoesNotContain("Share Photo Screen(Clone)", declined);
        }

        [Fact]
        public void TheHeartDraggedOntoTheAnimalFliesInAndIsSpent()
        {
            // The second argument to Prefs gives this player the heart of animal 13, so the Heart
            // appears on the scanner.
            var session = new Session(prefs: Session.Prefs(new[] { 13 }, 13));
            Assert.Contains("Scanner Screen/Heart: sprite Heart", session.Run("wait 5\nclick Lets Go\nscan 013\nwait 0.5\nshow Scanner Screen"));

            // Dragging the heart 120 by 80 and waiting 1.2 s lets it fly in: its sound plays, the
            // model gets ReceiveHeart and the heart leaves the screen.
            string given = session.Run("drag Heart 120 80\nwait 1.2\nshow Buffalo(Clone)/Model\nshow Scanner Screen");
            Assert.Contains("Buffalo(Clone)/Heart Sound Heart Received", given);
            Assert.Contains("Model: animator ReceiveHeart", given);
            Assert.DoesNotContain("Scanner Screen/Heart", given);
            // Giving the heart spends it.
            Assert.False(session.Game.Controller.User.HasBig5Heart(13));
        }

        [Fact]
        public void ThePosterShowsTheBuffaloThatTheActionButtonAnimates()
        {
            var session = new Session();
            // The poster needs no card; it shows the buffalo model.
            Assert.Contains("Poster(Clone)/Buffalo/Model", session.Run(Session.ToScanner + "scan Poster\nwait 0.5\nshow Image Targets/Poster"));

            string animated = session.Run("click Action\nshow Poster(Clone)/Buffalo/Model");
            Assert.Contains("analytics event: Scanner Events / Buffalo 3D Poster Tapped / 013 / 1", animated);
            Assert.Contains("Model: animator 0", animated);
        }

        [Fact]
        public void ALockedDioramaCountsItsCardsAndBuzzes()
        {
            var session = new Session(prefs: Session.Prefs(new[] { 2 }));
            // Only card 2 of the three Fastest cards is owned, so the diorama stays locked at 1 of
            // 3, and Action plays the error buzz.
            string locked = session.Run("wait 5\nclick Lets Go\nscan Fastest\nwait 0.5\nshow Image Targets/Fastest\nclick Action");
            // Diorama events carry the Fastest badge's number, 017.
            Assert.Contains("analytics event: Scanner Events / Diorama Scanned / 017 / 1", locked);
            Assert.Contains("Locked Display(Clone)/Progress: text \"1 of 3\"", locked);
            Assert.Contains("sound: Scene/Audio/Button Error Button Error", locked);
            Assert.Contains("analytics event: Scanner Events / Diorama Locked Tapped / 017 / 1", locked);
        }

        [Fact]
        public void AnUnlockedFastestDioramaFlipsGlidesVanishesRustlesAndPatrols()
        {
            var session = new Session(prefs: Session.Prefs(new[] { 1, 2, 3 }));
            // The page is moved to x 200 before scanning, so the check below proves the diorama
            // follows its target.
            Transform page = GameObject.Find("Image Targets/Fastest").transform;
            page.localPosition = new Vector3(200f, 0f, 0f);
            session.Run("wait 5\nclick Lets Go\nscan Fastest\nwait 0.5");
            Assert.Equal(page.position.x, GameObject.Find("Fastest Diorama(Clone)").transform.position.x);
            float before = GameObject.Find("Falcon").transform.position.x;

            // The Cheetah flips with its sound, Acorn 1 vanishes while Acorn 2 stays, and the shoe
            // vanishes as its sound plays.
            string tapped = session.Run("tap Cheetah\ntap Acorn 1\ntap Shoe\nshow Fastest Diorama(Clone)");
            Assert.Contains("Animals/Cheetah: animator Flip; playing Cheetah Sound", tapped);
            Assert.Contains("analytics event: Scanner Events / Diorama Animal Tapped / 017 / 1", tapped);
            Assert.DoesNotContain("Acorn 1", tapped);
            Assert.Contains("Fastest Diorama(Clone)/Acorn 2", tapped);
            Assert.DoesNotContain("/Shoes/Shoe", tapped);
            Assert.Contains("Shoes Shoe Sound", tapped);

            // Within six seconds a line is logged, the tree rustles and the Falcon moves more than
            // 300 along x.
            string later = session.Run("wait 6");
            Assert.Contains("log: Got here", later);
            Assert.Contains("Tree Rustle", later);
            Assert.True(GameObject.Find("Falcon").transform.position.x > before + 300f);
        }

        [Fact]
        public void AnUnlockedToughestDioramaHidesTheHyenaSoundsTheRhinoAndErupts()
        {
            // Cards 5, 13 and 15 unlock the Toughest diorama.
            var session = new Session(prefs: Session.Prefs(new[] { 5, 13, 15 }));
            string tapped = session.Run("wait 5\nclick Lets Go\nscan Toughest\nwait 0.5\ntap Hyena\ntap Rhino\nwait 0.1\nshow Hyena");
            Assert.Contains("Hyena: animator; Hide; playing Hyena Sound", tapped);
            Assert.Contains("Rhino Rhino Sound", tapped);

            // 9.5 s later the volcano erupts with 50 lava particles and its sound, and the Hyena
            // no longer hides.
            string erupted = session.Run("wait 9.5");
            Assert.Contains("particles: Scene/Image Targets/Toughest/Toughest Diorama(Clone)/Volcano/Lava 50", erupted);
            Assert.Contains("Eruption", erupted);
            Assert.DoesNotContain("Hide", session.Run("show Hyena"));
        }
    }
}
