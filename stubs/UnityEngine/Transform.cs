// Stand-in for Unity's Transform and RectTransform: the parent/child hierarchy with positions, scale and rotation
// kept as values (a child's world position is its parent's plus its local one; rotation and scale do not carry
// over to children). Every GameObject's transform is a RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value, true); }
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : Minus(value, _parent.position); }
        }

        public Vector3 eulerAngles
        {
            get { return _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = _parent == null ? value : Minus(value, _parent.eulerAngles); }
        }

        static Vector3 Minus(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public Quaternion localRotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = _parent == null ? Vector3.one : _parent.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == _parent) return;
            Vector3 world = position, worldAngles = eulerAngles;
            Host.ChangeHierarchy(gameObject, () =>
            {
                if (_parent != null) _parent.children.Remove(this);
                _parent = newParent;
                if (newParent != null) newParent.children.Add(this);
            });
            // Only the world position and angles are restored. Local scale is left as it was, so
            // lossyScale changes with the new parent's scale. Unity, with worldPositionStays, also
            // adjusts localScale to keep the world scale.
            if (worldPositionStays) { position = world; eulerAngles = worldAngles; }
        }

        internal void Detach()
        {
            if (_parent != null) _parent.children.Remove(this);
            _parent = null;
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in t.children)
                    if (child.gameObject.name == part) { next = child; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        internal virtual void CopyValues(Transform from)
        {
            localPosition = from.localPosition;
            localScale = from.localScale;
            localEulerAngles = from.localEulerAngles;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// Here these are plain stored values with no tie to sizeDelta or anchoredPosition. In
        /// Unity they are derived from those two, and setting them moves and resizes the rect.
        /// </summary>
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }

        internal override void CopyValues(Transform from)
        {
            base.CopyValues(from);
            var r = (RectTransform)from;
            sizeDelta = r.sizeDelta; pivot = r.pivot;
            offsetMin = r.offsetMin; offsetMax = r.offsetMax;
        }
    }
}
