/*
 * Stand-in for Unity's Transform and RectTransform: a parent, ordered children, local position,
 * scale and euler angles (rotation is kept but not applied to positions), and a size for
 * RectTransform. Every stand-in GameObject carries a RectTransform, as UI objects do.
 */
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        Vector3 euler;

        /// <summary>Kept within 0 to 360, as Unity reads angles back from the rotation.</summary>
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float angle) { return (angle % 360 + 360) % 360; }

        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 local) { return position + Vector3.Scale(lossyScale, local); }

        public Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 s = lossyScale, d = world - position;
            return new Vector3(d.x / s.x, d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        /// <summary>
        /// Moves along world axes; Unity's Translate defaults to Space.Self and turns the move by
        /// the object's own rotation.
        /// </summary>
        public void Translate(Vector3 translation) { position += translation; }

        public void SetParent(Transform newParent) { SetParent(newParent, true); }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            var before = Engine.ActiveStates(gameObject);
            SetParentSilently(newParent);
            if (worldPositionStays) position = world;
            Engine.ApplyActiveChanges(before);
        }

        internal void SetParentSilently(Transform newParent)
        {
            Detach();
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        internal void Detach()
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = null;
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition; localScale = other.localScale; localEulerAngles = other.localEulerAngles;
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (var part in path.Split('/'))
            {
                current = current.children.Find(c => c.name == part);
                if (current == null) return null;
            }
            return current;
        }

        public void SetAsFirstSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.Remove(this);
            parentTransform.children.Insert(0, this);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        /// <summary>
        /// Assumes a centred pivot and anchors meeting at one point; Unity's rect depends on pivot,
        /// anchors and sizeDelta.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }
}
