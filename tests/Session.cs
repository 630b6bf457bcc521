using System.IO;
using Example;
using QuateLor.CysaFenSuperAnimals.User;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>Plays the game from the start, as the example does, and hands back what it printed.</summary>
    public class Session
    {
        private readonly StringWriter _output = new StringWriter();
        private int _read;

        /// <summary>A new player's way from the start to the scanner.</summary>
        public const string ToScanner = "wait 5\nclick Lets Go\nclick Exit\n";

        public Game Game { get; private set; }

        public Session(string language = null, string prefs = null, bool camera = true, params string[] installed)
        {
            Game = new Game(_output, language, prefs, camera, installed);
        }

        /// <summary>A prefs file of a player who pressed Let's Go, saw the first badge and these
        /// cards, and won the hearts of these Big Five.</summary>
        public static string Prefs(int[] cards, params int[] hearts)
        {
            string file = Path.GetTempFileName();
            File.Delete(file);
            PlayerPrefs.Use(file);
            var user = new User(false);
            user.ClickedLetsGo();
            user.AddBadgeToCollection(16);
            user.MarkBadgeAsViewed(16);
            foreach (int card in cards)
            {
                user.AddAnimalToCollection(card);
                user.MarkAnimalAsViewed(card);
            }
            foreach (int heart in hearts)
            {
                user.ReceivedBig5Heart(heart);
            }
            return file;
        }

        /// <summary>Runs the commands, one a line, and returns what they printed; no error line may appear.</summary>
        public string Run(string commands)
        {
            Game.RunAll(commands);
            string all = _output.ToString();
            string printed = all.Substring(_read);
            _read = all.Length;
            Assert.DoesNotContain("error:", printed);
            return printed;
        }
    }
}
