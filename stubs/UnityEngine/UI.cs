// Stand-in for Unity's UI, EventSystems and Events: the members the game calls. Graphics keep what
// they show (a sprite, a text, a colour); a Button keeps its click listeners, both those the scene
// stores (copied by Instantiate, pointing at the clone) and those added at run time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>A listener the scene stores: a method called by name on a target, with an
    /// optional argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object Target;
        public string MethodName;
        public Object ObjectArgument;
        public int IntArgument;
        public bool HasIntArgument;
    }

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] private List<PersistentCall> _persistentCalls = new List<PersistentCall>();
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        /// <summary>Stand-in only: stores a listener as the Unity scene would.</summary>
        public void AddPersistentListener(Object target, string methodName, Object argument = null)
        {
            _persistentCalls.Add(new PersistentCall { Target = target, MethodName = methodName, ObjectArgument = argument });
        }

        /// <summary>Stand-in only: stores a listener with an int argument.</summary>
        public void AddPersistentListener(Object target, string methodName, int argument)
        {
            _persistentCalls.Add(new PersistentCall { Target = target, MethodName = methodName, IntArgument = argument, HasIntArgument = true });
        }

        public void Invoke()
        {
            foreach (PersistentCall call in _persistentCalls.ToList())
            {
                if (call.Target != null)
                {
                    object argument = call.HasIntArgument ? (object)call.IntArgument : call.ObjectArgument;
                    Engine.CallByName(call.Target, call.MethodName, argument);
                }
            }
            foreach (UnityAction listener in _listeners.ToList())
            {
                Engine.Guard(() => listener());
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
    }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta { get; set; }
        public Vector2 position { get; set; }
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        [SerializeField] private Color _color = Color.white;
        [SerializeField] private bool _raycastTarget = true;

        public Color color
        {
            get { return _color; }
            set { _color = value; }
        }

        public bool raycastTarget
        {
            get { return _raycastTarget; }
            set { _raycastTarget = value; }
        }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        [SerializeField] private Sprite _sprite;

        public Sprite sprite
        {
            get { return _sprite; }
            set { _sprite = value; }
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string _text = string.Empty;
        [SerializeField] private int _fontSize = 14;

        public string text
        {
            get { return _text; }
            set { _text = value; }
        }

        public int fontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }
    }

    public class Selectable : UIBehaviour
    {
        [SerializeField] private bool _interactable = true;

        public bool interactable
        {
            get { return _interactable; }
            set { _interactable = value; }
        }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent _onClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return _onClick; } }
    }

    public class ScrollRect : UIBehaviour
    {
        [SerializeField] private RectTransform _content;

        public RectTransform content
        {
            get { return _content; }
            set { _content = value; }
        }

        /// <summary>A drag moves the content by the pointer's movement while scrolling is enabled.</summary>
        public void OnDrag(PointerEventData eventData)
        {
            if (enabled)
            {
                _content.anchoredPosition = _content.anchoredPosition + eventData.delta;
            }
        }
    }
}
