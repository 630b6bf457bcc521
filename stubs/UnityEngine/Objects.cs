// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and
// the attributes the game uses. Objects live in one scene; a destroyed object equals null; the
// life-cycle methods (Awake, OnEnable, Start, Update, OnDisable) are found by name and run by
// Engine, as Unity runs them. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type[] Types;

        public RequireComponent(Type type) { Types = new[] { type }; }
        public RequireComponent(Type type, Type type2) { Types = new[] { type, type2 }; }
    }

    public class Object
    {
        internal bool _destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                Engine.QueueDestroy(obj);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.Components)
                    {
                        if (type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).enabled))
                        {
                            return c;
                        }
                    }
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object clone = Cloner.Instantiate(original);
            Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _inScene;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            _inScene = !Engine.BuildingPrefab;
            // Every new object gets a RectTransform here, whereas a new GameObject in Unity gets a
            // plain Transform.
            AddComponentInternal(typeof(RectTransform));
            Engine.Register(this);
        }

        public Transform transform { get { return (Transform)Components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                return _inScene && !_destroyed && _activeSelf &&
                       (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf != value)
            {
                _activeSelf = value;
                Engine.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = AddComponentInternal(type);
            Engine.Refresh(this);
            return c;
        }

        internal Component AddComponentInternal(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                foreach (Type required in req.Types)
                {
                    if (GetComponent(required) == null)
                    {
                        AddComponentInternal(required);
                    }
                }
            }
            if (typeof(Transform).IsAssignableFrom(type) && Components.Count > 0)
            {
                return transform;
            }
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            // The component's name is copied once here; in Unity a component's name is always its
            // GameObject's, so a later rename shows on both.
            c.name = name;
            Components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return Components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);
        }

        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public T[] GetComponents<T>() { return Components.Where(c => !c._destroyed).OfType<T>().ToArray(); }

        /// <summary>Calls every method of that name on this object's scripts.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Scripts are called even when the object is inactive, and nothing is reported when no
            // script has the method; Unity sends no messages to inactive objects and by default
            // logs an error when there is no receiver.
            foreach (Component c in Components.ToList())
            {
                if (c is MonoBehaviour)
                {
                    Engine.CallByName(c, methodName, value);
                }
            }
        }

        /// <summary>The active scene object with this name, or at the end of this path.</summary>
        public static GameObject Find(string name)
        {
            // A name with a leading '/' finds nothing here, since no path starts with one; in
            // Unity the leading '/' limits the search to root objects.
            return Engine.SceneObjects().FirstOrDefault(go => go.activeInHierarchy && go.transform.HasPath(name));
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }

        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    Engine.Refresh(gameObject);
                }
            }
        }

        public bool isActiveAndEnabled { get { return _enabled && !_destroyed && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;
        internal bool _enabledNotified;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public class ScriptableObject : Object
    {
    }
}
