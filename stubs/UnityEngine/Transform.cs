// Stand-in for Unity's Transform and RectTransform: a hierarchy with local position, scale and
// rotation. Every GameObject's transform is a RectTransform, whose anchored position is its local
// x and y and whose rect is its size. World position adds the parents' positions scaled by their
// scales (rotation turns nothing but the object's own forward axis).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] internal Vector3 _localPosition;
        [SerializeField] internal Vector3 _localScale = Vector3.one;
        [SerializeField] internal Quaternion _rotation = Quaternion.identity;

        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount { get { return _children.Count; } }
        public Transform GetChild(int index) { return _children[index]; }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 lossyScale
        {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, _localPosition); }
            set
            {
                if (_parent == null)
                {
                    _localPosition = value;
                }
                else
                {
                    Vector3 scale = _parent.lossyScale;
                    Vector3 d = value - _parent.position;
                    _localPosition = new Vector3(Divide(d.x, scale.x), Divide(d.y, scale.y), Divide(d.z, scale.z));
                }
            }
        }

        /// <summary>
        /// World and local rotation share one field here, so a parent's rotation never changes it;
        /// in Unity, rotation is the world rotation, composed with every parent's.
        /// </summary>
        public Quaternion rotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public Quaternion localRotation
        {
            get { return _rotation; }
            set { _rotation = value; }
        }

        public Vector3 forward { get { return _rotation * Vector3.forward; } }

        private static float Divide(float a, float b) { return Math.Abs(b) < 1e-6f ? a : a / b; }

        /// <summary>Moves this object under parent; with worldPositionStays its world position
        /// and scale are kept, as in Unity.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 worldPosition = position;
            Vector3 worldScale = lossyScale;
            if (_parent != null)
            {
                _parent._children.Remove(this);
            }
            _parent = parent;
            if (parent != null)
            {
                parent._children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPosition;
                Vector3 parentScale = parent == null ? Vector3.one : parent.lossyScale;
                _localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            Engine.Refresh(gameObject);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            _rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        }

        /// <summary>The child found by name, or by a path of names separated by '/'.</summary>
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                current = current._children.FirstOrDefault(c => c.gameObject.name == part && !c._destroyed);
                if (current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string name) { return Find(name); }

        /// <summary>The names from the root down to this object, separated by '/'.</summary>
        public string Path
        {
            get { return _parent == null ? gameObject.name : _parent.Path + "/" + gameObject.name; }
        }

        /// <summary>Whether this object's name, or the end of its path, is name.</summary>
        public bool HasPath(string name)
        {
            string path = Path;
            return path == name || path.EndsWith("/" + name, StringComparison.Ordinal);
        }

        /// <summary>The first T on this object or below it, among active objects only.</summary>
        public new T GetComponentInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.FirstOrDefault();
        }

        private void Collect<T>(List<T> found)
        {
            if (gameObject.activeInHierarchy)
            {
                found.AddRange(gameObject.GetComponents<T>());
            }
            foreach (Transform child in _children.ToList())
            {
                child.Collect(found);
            }
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        [SerializeField] private Vector2 _sizeDelta = new Vector2(100f, 100f);
        [SerializeField] private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(_localPosition.x, _localPosition.y); }
            set { _localPosition = new Vector3(value.x, value.y, _localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        public Vector2 anchorMin
        {
            get { return _anchorMin; }
            set { _anchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return _anchorMax; }
            set { _anchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
            set { _pivot = value; }
        }

        public Rect rect
        {
            // The size here is sizeDelta alone; in Unity, when anchorMin and anchorMax differ, the
            // rect also spans that fraction of the parent's size.
            get { return new Rect(-_pivot.x * _sizeDelta.x, -_pivot.y * _sizeDelta.y, _sizeDelta.x, _sizeDelta.y); }
        }

        /// <summary>The lower left corner relative to the anchor; setting it keeps the upper right corner.</summary>
        public Vector2 offsetMin
        {
            get { return anchoredPosition - Vector2Scale(_sizeDelta, _pivot); }
            set
            {
                Vector2 max = offsetMax;
                _sizeDelta = max - value;
                anchoredPosition = value + Vector2Scale(_sizeDelta, _pivot);
            }
        }

        /// <summary>The upper right corner relative to the anchor; setting it keeps the lower left corner.</summary>
        public Vector2 offsetMax
        {
            get { return anchoredPosition + Vector2Scale(_sizeDelta, new Vector2(1f - _pivot.x, 1f - _pivot.y)); }
            set
            {
                Vector2 min = offsetMin;
                _sizeDelta = value - min;
                anchoredPosition = min + Vector2Scale(_sizeDelta, _pivot);
            }
        }

        private static Vector2 Vector2Scale(Vector2 a, Vector2 b) { return new Vector2(a.x * b.x, a.y * b.y); }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // The size goes straight into sizeDelta; Unity first subtracts the anchored share of
            // the parent's size, which matches only when the two anchors on that axis coincide.
            _sizeDelta = axis == Axis.Horizontal ? new Vector2(size, _sizeDelta.y) : new Vector2(_sizeDelta.x, size);
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen point = world x and y.</summary>
        public static Vector2 WorldToScreenPoint(Camera camera, Vector3 worldPoint)
        {
            // The camera is ignored; Unity returns the world x and y like this only when the
            // camera is null, and otherwise projects the point through the camera.
            return new Vector2(worldPoint.x, worldPoint.y);
        }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera camera, out Vector2 localPoint)
        {
            Vector3 origin = rect.position;
            Vector3 scale = rect.lossyScale;
            // The camera and the rotation are ignored, and the result is always true; Unity's
            // method returns false when the ray through the point misses the rectangle's plane.
            localPoint = new Vector2((screenPoint.x - origin.x) / (scale.x == 0f ? 1f : scale.x), (screenPoint.y - origin.y) / (scale.y == 0f ? 1f : scale.y));
            return true;
        }
    }
}
