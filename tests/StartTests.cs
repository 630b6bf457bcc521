/*
 * Covers the game's start: the splash and start screen, translated labels, the first-time Get
 * Cards help, the help pages' scrolling and the screen shown without a camera. For a fresh player
 * a temp file is deleted so the Session gets a prefs path with nothing in it; reusing that path
 * tests a second start.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void TheSplashGivesWayToTheTranslatedStartScreenAndTheDrumLoop()
        {
            var session = new Session();
            // At 4 s the splash logo still shows; by 4.6 s the start screen has replaced it and
            // the drum loop plays.
            Assert.Contains("Splash Screen/Logo", session.Run("wait 4\nshow Canvas"));

            string shown = session.Run("wait 0.6\nshow Canvas\nshow Drum Loop");
            Assert.DoesNotContain("Splash Screen", shown);
            Assert.Contains("Lets Go/Label: text \"Let's Go!\"", shown);
            Assert.Contains("Drum Loop: playing Drum Loop", shown);
        }

        [Fact]
        public void PolishTranslatesTheLabelsAndCategoriesAndAnUnknownLanguageGivesEnglish()
        {
            string polish = new Session("Polish").Run("wait 5\nshow Start Screen\nclick Lets Go\nclick Exit\nwait 10\nshow Help Text\nclick Collection\nshow Fastest Deck/Name");
            Assert.Contains("text \"Zaczynamy!\"", polish);
            // On screen the category name's space becomes a line break.
            Assert.Contains("text \"Naj-" + Environment.NewLine + "szybsze\"", polish);
            // Ten idle seconds on the scanner bring the help text, here in Polish.
            Assert.Contains("text \"Skieruj aparat na kartę ze zwierzęciem.\"", polish);

            // A language with no translation falls back to English.
            Assert.Contains("text \"Let's Go!\"", new Session("Klingon").Run("wait 0.1\nshow Start Screen"));
        }

        [Fact]
        public void LetsGoOpensTheScannerWithTheGetCardsHelpOnlyTheFirstTime()
        {
            string prefs = Path.GetTempFileName();
            File.Delete(prefs);
            string first = new Session(prefs: prefs).Run("wait 5\nclick Lets Go\nshow Canvas");
            Assert.Contains("Canvas/Scanner Screen", first);
            Assert.Contains("Get Cards Screen(Clone)/Exit", first);
            Assert.Contains("analytics screen: Get Cards Help Screen", first);

            // The second session reads the same file, where Let's Go was recorded, so the help is
            // skipped.
            string again = new Session(prefs: prefs).Run("wait 5\nclick Lets Go\nshow Canvas");
            Assert.Contains("analytics screen: Scan Screen - Looking For Card", again);
            Assert.DoesNotContain("Get Cards Screen(Clone)", again);
            File.Delete(prefs);
        }

        [Fact]
        public void HelpPagesMoveAndExitOnTheStartScreenPlaysTheDrumLoopAgain()
        {
            var session = new Session();
            session.Run("wait 5\nclick How To Get Cards");
            // Pages are 1080 wide: Page 3 scrolls to -2160, a drag of 1000 right from there ends
            // at -1080, and a drag of -5000 stops at the last page, -2160.
            Assert.Contains("Scroll: scrolled to (-2160, 0)", session.Run("click Page 3 Button\nshow Get Cards Screen"));
            Assert.Contains("Scroll: scrolled to (-1080, 0)", session.Run("drag Get Cards Screen(Clone)/Scroll 1000 0\nshow Get Cards Screen"));
            Assert.Contains("Scroll: scrolled to (-2160, 0)", session.Run("drag Get Cards Screen(Clone)/Scroll -5000 0\nshow Get Cards Screen"));

            string exit = session.Run("click Exit\nshow Overlays\nshow Drum Loop");
            Assert.DoesNotContain("Get Cards Screen(Clone)", exit);
            Assert.Contains("Drum Loop: playing Drum Loop", exit);
            Assert.Contains("analytics screen: Start Screen", exit);
        }

        [Fact]
        public void WithoutTheCameraTheCameraDisabledScreenShowsAndBackQuits()
        {
            var session = new Session(camera: false);
            string shown = session.Run("wait 5\nclick Lets Go\nclick Exit\nwait 0.1\nshow Overlays");
            Assert.Contains("Camera Disabled Screen(Clone)/Message", shown);
            Assert.Contains("analytics screen: Camera Disabled Screen", shown);

            // The back key quits from the camera disabled screen.
            Assert.Contains("quit", session.Run("back"));
            Assert.True(session.Game.Quit);
        }
    }
}
