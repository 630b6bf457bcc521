// The start's command loop: sets up the phone (prefs file, camera, installed apps), builds the
// scene, then plays the commands a player gives, one a line, and prints what the game reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using QuateLor.CysaFenSuperAnimals;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

namespace Example
{
    public class Game
    {
        private readonly TextWriter _output;

        public GameController Controller { get; private set; }

        /// <summary>Whether the game has quit, so the host stops.</summary>
        public bool Quit { get { return Engine.QuitRequested; } }

        public Game(TextWriter output, string language = null, string prefs = null, bool camera = true, params string[] installed)
        {
            _output = output;
            Engine.Reset();
            Engine.Output += output.WriteLine;
            PlayerPrefs.Use(prefs);
            VuforiaARController.Instance.CameraAvailable = camera;
            AndroidJavaObject.InstalledPackages.UnionWith(installed);
            Controller = SceneBuilder.Build(language);
        }

        /// <summary>Plays each line of commands until the game quits.</summary>
        public void RunAll(string commands)
        {
            foreach (string line in commands.Split('\n'))
            {
                if (Quit)
                {
                    return;
                }
                Run(line);
            }
        }

        public void Run(string line)
        {
            string[] words = line.Split('#')[0].Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            string argument = words.Length > 1 ? words[1].Trim() : string.Empty;
            switch (words[0])
            {
                case "wait":
                    int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Engine.Step);
                    for (int i = 0; i < frames && !Quit; i++)
                    {
                        Engine.Frame();
                    }
                    break;
                case "click":
                    Button button = Engine.SceneObjects().Select(go => go.GetComponent<Button>())
                        .FirstOrDefault(b => b != null && b.isActiveAndEnabled && b.interactable && b.transform.HasPath(argument));
                    Act(button, () => button.onClick.Invoke());
                    break;
                case "scan":
                case "lose":
                    TrackableBehaviour target = Engine.SceneObjects().Select(go => go.GetComponent<TrackableBehaviour>())
                        .FirstOrDefault(t => t != null && t.name == argument);
                    Act(target, () => target.CurrentStatus = words[0] == "scan" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                    break;
                case "tap":
                    GameObject tapped = Find(argument);
                    if (tapped == null)
                    {
                        _output.WriteLine("nothing named " + argument);
                        break;
                    }
                    Vector3 position = tapped.transform.position;
                    Engine.Frame(new Touch { position = new Vector2(position.x, position.y), phase = TouchPhase.Began });
                    break;
                case "drag":
                    string[] drag = argument.Split(' ');
                    GameObject dragged = Find(string.Join(" ", drag.Take(drag.Length - 2)));
                    var data = new PointerEventData
                    {
                        delta = new Vector2(float.Parse(drag[drag.Length - 2], CultureInfo.InvariantCulture), float.Parse(drag[drag.Length - 1], CultureInfo.InvariantCulture))
                    };
                    Act(dragged, () =>
                    {
                        foreach (string message in new[] { "OnPointerDown", "OnDrag", "OnEndDrag", "OnPointerUp" })
                        {
                            dragged.SendMessage(message, data);
                        }
                    });
                    break;
                case "back":
                    Engine.Frame(escape: true);
                    break;
                case "event":
                    string[] parts = argument.Split(' ');
                    int number;
                    object value = parts.Length > 2 ? (int.TryParse(parts[2], out number) ? (object)number : parts[2]) : null;
                    GameObject receiver = Find(parts[0]);
                    Act(receiver, () => receiver.SendMessage(parts[1], value));
                    break;
                case "show":
                    Show(argument);
                    break;
                default:
                    _output.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }

        private void Act(object found, Action action)
        {
            if (found == null)
            {
                _output.WriteLine("nothing to do that with");
                return;
            }
            Engine.Frame(action: action);
        }

        private static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.transform.HasPath(name));
        }

        /// <summary>One line per active object under name (all when empty): its path and what it shows.</summary>
        public void Show(string name)
        {
            GameObject top = name.Length == 0 ? null : Find(name);
            if (name.Length > 0 && top == null)
            {
                _output.WriteLine("nothing named " + name);
                return;
            }
            foreach (GameObject go in Engine.SceneObjects().Where(go => go.activeInHierarchy))
            {
                if (top == null || go == top || go.transform.Path.StartsWith(top.transform.Path + "/", StringComparison.Ordinal))
                {
                    List<string> shows = Shows(go);
                    _output.WriteLine(go.transform.Path + (shows.Count == 0 ? "" : ": " + string.Join("; ", shows)));
                }
            }
        }

        private static List<string> Shows(GameObject go)
        {
            var shows = new List<string>();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text) shows.Add("text \"" + ((Text)c).text + "\"");
                if (c is TextMesh) shows.Add("text \"" + ((TextMesh)c).text + "\"");
                if (c is Image && ((Image)c).sprite != null) shows.Add("sprite " + ((Image)c).sprite.name + (((Image)c).enabled ? "" : " (hidden)"));
                if (c is SpriteRenderer && ((SpriteRenderer)c).sprite != null) shows.Add("sprite " + ((SpriteRenderer)c).sprite.name);
                if (c is Button) shows.Add(((Button)c).enabled && ((Button)c).interactable ? "button" : "button (off)");
                if (c is AudioSource && ((AudioSource)c).isPlaying) shows.Add("playing " + ((AudioSource)c).clip.name);
                if (c is Animator) shows.Add("animator" + (((Animator)c).enabled ? "" : " (off)") + (((Animator)c).LastTrigger == null ? "" : " " + ((Animator)c).LastTrigger));
                if (c is Animator) shows.AddRange(((Animator)c).TrueBools);
                if (c is ParticleSystem && ((ParticleSystem)c).isPlaying) shows.Add("particles");
                if (c is ScrollRect) shows.Add("scrolled to " + ((ScrollRect)c).content.anchoredPosition);
            }
            return shows;
        }
    }
}
