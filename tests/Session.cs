using System.IO;
using Example;
using Xunit;

namespace Tests
{
    /// <summary>Plays the game from the start, as the example does, and hands back what it printed.</summary>
    public class Session
    {
        private readonly StringWriter _output = new StringWriter();
        private int _read;

        public Game Game { get; private set; }

        public Session(string language = null, string prefs = null, bool camera = true, params string[] installed)
        {
            Game = new Game(_output, language, prefs, camera, installed);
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
