// Stand-in only: the driver that plays the engine's part. It is not a Unity API. The host calls
// Engine.Frame to advance one frame of a fixed step (1/30 s) with that frame's input; the engine
// runs Start, the physics trigger check, every Update, the coroutines and the end of the frame,
// as Unity orders them, and reports what a player would see or hear as output lines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;

        private static readonly List<GameObject> _objects = new List<GameObject>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _destroyQueue = new List<Object>();
        private static readonly List<Action> _endOfFrame = new List<Action>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

        /// <summary>Each line that reports what happens: logs, sounds, links, errors.</summary>
        public static event Action<string> Output;

        /// <summary>While true, new GameObjects are prefab parts, kept out of the scene.</summary>
        public static bool BuildingPrefab { get; set; }

        internal static int FrameCount { get; private set; }
        internal static bool EndingFrame { get; private set; }
        public static bool QuitRequested { get; internal set; }

        /// <summary>Forgets the whole scene, time and input: a new start.</summary>
        public static void Reset()
        {
            _objects.Clear();
            _coroutines.Clear();
            _destroyQueue.Clear();
            _endOfFrame.Clear();
            Output = null;
            BuildingPrefab = false;
            FrameCount = 0;
            QuitRequested = false;
            Time.time = 0f;
            Input.Clear();
            Resources.Clear();
            PlayerPrefs.Use(null);
            ScreenshotManager.ClearListeners();
            AndroidJavaObject.InstalledPackages.Clear();
            Vuforia.VuforiaARController.Instance.Reset();
            GoogleAnalyticsV4.instance = null;
        }

        internal static void Report(string line)
        {
            Output?.Invoke(line);
        }

        internal static void Register(GameObject go) { _objects.Add(go); }

        /// <summary>Every live GameObject in the scene, parents before children.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            return _objects.Where(go => go._inScene && !go._destroyed && go.transform.parent == null)
                .SelectMany(Hierarchy).ToList();
        }

        private static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform._children.ToList())
            {
                foreach (GameObject g in Hierarchy(child.gameObject))
                {
                    yield return g;
                }
            }
        }

        /// <summary>Runs Awake, OnEnable and OnDisable where an object's activity has changed.</summary>
        internal static void Refresh(GameObject root)
        {
            if (root == null || root.transform == null)
            {
                return;
            }
            foreach (GameObject go in Hierarchy(root).ToList())
            {
                foreach (MonoBehaviour mb in go.Components.OfType<MonoBehaviour>().ToList())
                {
                    bool active = go.activeInHierarchy && !mb._destroyed;
                    if (active && !mb._awoken)
                    {
                        mb._awoken = true;
                        Invoke(mb, "Awake");
                    }
                    bool enabled = go.activeInHierarchy && mb.enabled && !mb._destroyed;
                    if (enabled && !mb._enabledNotified)
                    {
                        mb._enabledNotified = true;
                        Invoke(mb, "OnEnable");
                    }
                    else if (!enabled && mb._enabledNotified)
                    {
                        mb._enabledNotified = false;
                        Invoke(mb, "OnDisable");
                    }
                    if (!go.activeInHierarchy)
                    {
                        StopCoroutines(mb);
                    }
                }
            }
        }

        private static MethodInfo Method(Type type, string name, int parameters)
        {
            string key = type.FullName + ":" + name + ":" + parameters;
            MethodInfo method;
            if (!_methods.TryGetValue(key, out method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
                }
                _methods[key] = method;
            }
            return method;
        }

        private static void Invoke(object target, string name)
        {
            CallByName(target, name, null);
        }

        /// <summary>Calls target's method of that name (with value, when it takes one); an
        /// exception it throws is reported as an error line.</summary>
        internal static void CallByName(object target, string name, object value)
        {
            MethodInfo method = Method(target.GetType(), name, value == null ? 0 : 1) ?? Method(target.GetType(), name, value == null ? 1 : 0);
            if (method == null)
            {
                return;
            }
            object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
            Guard(() =>
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator && target is MonoBehaviour)
                {
                    ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                }
            });
        }

        /// <summary>Runs action; an exception is reported as an error line, and play goes on.</summary>
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                Report("error: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
            }
        }

        private static string FirstFrame(Exception e)
        {
            string trace = e.StackTrace ?? string.Empty;
            string line = trace.Split('\n').FirstOrDefault(l => l.Contains(" in ")) ?? trace.Split('\n').FirstOrDefault() ?? string.Empty;
            return line.Trim();
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!_destroyQueue.Contains(obj))
            {
                _destroyQueue.Add(obj);
            }
        }

        internal static void AtEndOfFrame(Action action) { _endOfFrame.Add(action); }

        /// <summary>Advances one frame; input, when given, is set for this frame only, and action
        /// (a button press, say) runs after Start and before the Updates.</summary>
        public static void Frame(Touch? touch = null, bool escape = false, Action action = null)
        {
            FrameCount++;
            // Time moves only with frames, never with real time, unlike Unity.
            Time.time = FrameCount * Step;
            Input.Set(touch, escape);

            List<MonoBehaviour> pending;
            while ((pending = Behaviours().Where(b => !b._started && b.isActiveAndEnabled).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in pending)
                {
                    if (!mb._started && mb.isActiveAndEnabled)
                    {
                        mb._started = true;
                        Invoke(mb, "Start");
                    }
                }
            }

            Physics.CheckTriggers();
            if (action != null)
            {
                Guard(action);
            }
            foreach (MonoBehaviour mb in Behaviours().Where(b => b._started).ToList())
            {
                if (mb.isActiveAndEnabled)
                {
                    // Only Start and Update are called each frame; FixedUpdate and LateUpdate
                    // never run, unlike Unity.
                    Invoke(mb, "Update");
                }
            }
            RunCoroutines();

            EndingFrame = true;
            RunCoroutines();
            foreach (Action a in _endOfFrame.ToList())
            {
                _endOfFrame.Remove(a);
                Guard(a);
            }
            EndingFrame = false;
            DestroyQueued();
            Input.Clear();
        }

        private static IEnumerable<MonoBehaviour> Behaviours()
        {
            return SceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.Components.OfType<MonoBehaviour>());
        }

        private static void DestroyQueued()
        {
            foreach (Object obj in _destroyQueue.ToList())
            {
                var go = obj as GameObject;
                if (go != null)
                {
                    go._activeSelf = false;
                    Refresh(go);
                    foreach (GameObject g in Hierarchy(go).ToList())
                    {
                        g._destroyed = true;
                        g.Components.ForEach(c => c._destroyed = true);
                    }
                    go.transform.SetParent(null, false);
                    go._destroyed = true;
                }
                else if (obj is Component && !obj._destroyed)
                {
                    var c = (Component)obj;
                    c._destroyed = true;
                    if (c is MonoBehaviour && ((MonoBehaviour)c)._enabledNotified)
                    {
                        ((MonoBehaviour)c)._enabledNotified = false;
                        // OnDisable is sent but OnDestroy never is, here or for destroyed
                        // GameObjects, unlike Unity.
                        Invoke(c, "OnDisable");
                    }
                    StopCoroutines(c as MonoBehaviour);
                    c.gameObject.Components.Remove(c);
                }
                obj._destroyed = true;
            }
            _destroyQueue.Clear();
            _objects.RemoveAll(go => go._destroyed);
            _coroutines.RemoveAll(c => c.Done);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            _coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in _coroutines.Where(c => c.Owner == (object)owner))
            {
                c.Done = true;
            }
        }

        private static void RunCoroutines()
        {
            bool progressed = true;
            while (progressed)
            {
                progressed = false;
                foreach (Coroutine c in _coroutines.ToList())
                {
                    if (!c.Done && c.Ready())
                    {
                        c.MoveNext();
                        progressed |= c.Done;
                    }
                }
            }
            _coroutines.RemoveAll(c => c.Done && !_coroutines.Any(o => o.Waiting == c));
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds) { Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        private readonly IEnumerator _routine;
        internal bool Done;
        internal object Waiting;
        private int _frame;
        private float _time;
        private bool _atEnd;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            _routine = routine;
        }

        internal bool Ready()
        {
            if (Owner == null || !Owner.gameObject.activeInHierarchy)
            {
                Done = true;
                return false;
            }
            if (Waiting is Coroutine)
            {
                return ((Coroutine)Waiting).Done;
            }
            if (Waiting is WaitForSeconds)
            {
                return !Engine.EndingFrame && Engine.FrameCount > _frame && Time.time >= _time + ((WaitForSeconds)Waiting).Seconds - 1e-4f;
            }
            // WaitForFixedUpdate resumes at the end of the frame like WaitForEndOfFrame, unlike
            // Unity, where it resumes after the next physics step.
            if (Waiting is WaitForEndOfFrame || Waiting is WaitForFixedUpdate)
            {
                return Engine.EndingFrame && (Engine.FrameCount > _frame || !_atEnd);
            }
            return !Engine.EndingFrame && Engine.FrameCount > _frame;
        }

        internal void MoveNext()
        {
            Waiting = null;
            Engine.Guard(() =>
            {
                try
                {
                    if (_routine.MoveNext())
                    {
                        Waiting = _routine.Current;
                    }
                    else
                    {
                        Done = true;
                    }
                }
                catch
                {
                    Done = true;
                    throw;
                }
            });
            _frame = Engine.FrameCount;
            _time = Time.time;
            _atEnd = Engine.EndingFrame;
        }
    }
}
