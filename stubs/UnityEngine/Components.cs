// Stand-in for Unity's built-in components and assets: Animator, AudioSource, ParticleSystem,
// renderers, Canvas, Camera, colliders and Physics, Sprite, textures, TextAsset. Nothing is drawn
// or played: sounds that start and particles that play are reported as output lines, and each
// component keeps the state a player would see (an animator's last trigger, a playing sound).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>A blank placeholder sprite of that name (missing art).</summary>
        public static Sprite Placeholder(string name)
        {
            return new Sprite { name = name, rect = new Rect(0f, 0f, 100f, 140f), texture = new Texture2D(100, 140) { name = name } };
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is ignored and not kept, unlike Unity, whose sprite stores it.
            return new Sprite { name = texture.name, texture = texture, rect = rect };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        /// <summary>The last trigger set, or state crossed into.</summary>
        public string LastTrigger { get; private set; }

        public void SetTrigger(string name) { LastTrigger = name; }
        public void SetBool(string name, bool value) { _bools[name] = value; }
        /// <summary>Stand-in only: the names of the bools that are set.</summary>
        public IEnumerable<string> TrueBools { get { return _bools.Where(b => b.Value).Select(b => b.Key); } }
        public void CrossFadeInFixedTime(string stateName, float transitionDuration) { LastTrigger = stateName; }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip _clip;

        public AudioClip clip
        {
            get { return _clip; }
            set { _clip = value; }
        }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            // isPlaying stays true until Stop is called, whatever the clip's length, unlike Unity,
            // where it turns false when the clip ends.
            isPlaying = true;
            ReportSound(_clip);
        }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { ReportSound(clip); }

        private void ReportSound(AudioClip clip)
        {
            Engine.Report("sound: " + transform.Path + " " + (clip == null ? "(no clip)" : clip.name));
        }
    }

    public class ParticleSystem : Component
    {
        private float _aliveUntil = -1f;

        public bool isPlaying { get { return Time.time < _aliveUntil; } }
        public bool IsAlive() { return isPlaying; }

        public void Play()
        {
            // Particles count as alive for one second from the last Play or Emit, whatever the
            // system's duration or looping, and Stop ends them at once, unlike Unity.
            _aliveUntil = Time.time + 1f;
            Engine.Report("particles: " + transform.Path);
        }

        public void Emit(int count)
        {
            _aliveUntil = Time.time + 1f;
            Engine.Report("particles: " + transform.Path + " " + count);
        }

        public void Stop() { _aliveUntil = -1f; }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material _material;

        public Material material
        {
            get { return _material ?? (_material = new Material { name = name }); }
            set { _material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }
    }

    public class TextMesh : Component
    {
        [SerializeField] private string _text;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
    }

    public class CanvasRenderer : Component
    {
        [SerializeField] private Color _color = Color.white;

        public Color GetColor() { return _color; }
        public void SetColor(Color color) { _color = color; }
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                // A disabled Camera component still counts here, unlike Unity.
                return Engine.SceneObjects().Where(go => go.activeInHierarchy && go.tag == "MainCamera")
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        /// <summary>Screen point = world x and y; the ray looks along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            // The screen point is read as world x and y, with no projection through the camera,
            // unlike Unity.
            return new Ray(new Vector3(position.x, position.y, float.MinValue), Vector3.forward);
        }
    }

    public class Collider : Component
    {
        /// <summary>Whether the box (the object's position and world scale) holds point, on the axes given.</summary>
        internal bool Holds(Vector3 point, bool withZ)
        {
            Vector3 c = transform.position;
            Vector3 h = transform.lossyScale * 0.5f;
            return Math.Abs(point.x - c.x) <= Math.Abs(h.x) && Math.Abs(point.y - c.y) <= Math.Abs(h.y) &&
                   (!withZ || Math.Abs(point.z - c.z) <= Math.Abs(h.z));
        }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 ha = transform.lossyScale * 0.5f, hb = other.transform.lossyScale * 0.5f;
            return Math.Abs(a.x - b.x) <= Math.Abs(ha.x) + Math.Abs(hb.x) &&
                   Math.Abs(a.y - b.y) <= Math.Abs(ha.y) + Math.Abs(hb.y) &&
                   Math.Abs(a.z - b.z) <= Math.Abs(ha.z) + Math.Abs(hb.z);
        }
    }

    public class BoxCollider : Collider
    {
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics
    {
        private static HashSet<Tuple<Collider, Collider>> _overlapping = new HashSet<Tuple<Collider, Collider>>();

        private static List<Collider> Active()
        {
            return Engine.SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.GetComponents<Collider>()).ToList();
        }

        /// <summary>Hits the nearest active collider whose box holds the ray's x and y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            // The ray's direction, distance and layers are ignored, and boxes follow only position
            // and scale, never rotation, unlike Unity's colliders.
            Collider nearest = Active().Where(c => c.Holds(ray.origin, false))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
            hitInfo = new RaycastHit { collider = nearest };
            return nearest != null;
        }

        /// <summary>Sends OnTriggerEnter to both objects of each pair of boxes that start to overlap.</summary>
        internal static void CheckTriggers()
        {
            List<Collider> colliders = Active();
            var now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any two overlapping boxes count, with no isTrigger or Rigidbody needed, and
                    // OnTriggerStay and OnTriggerExit are never sent, unlike Unity.
                    if (a.gameObject != b.gameObject && a.Overlaps(b))
                    {
                        var pair = Tuple.Create(a, b);
                        now.Add(pair);
                        if (!_overlapping.Contains(pair))
                        {
                            a.gameObject.SendMessage("OnTriggerEnter", b);
                            b.gameObject.SendMessage("OnTriggerEnter", a);
                        }
                    }
                }
            }
            _overlapping = now;
        }
    }
}
