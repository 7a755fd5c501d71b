// Stand-in for the engine's UnityEngine.Transform: the hierarchy (parent, ordered children) and
// position, rotation and scale; a world value composes the parents' positions and scales.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] private Transform parentValue;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => parentValue;
            set => SetParent(value, true);
        }

        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }

        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Euler(value.eulerAngles - parentValue.rotation.eulerAngles);
        }

        /// <summary>
        /// Here points are only scaled and offset, with no rotation, and InverseTransformPoint
        /// mirrors this. Unity's TransformPoint also applies the world rotation.
        /// </summary>
        public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale;
            Vector3 d = p - position;
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentValue)
            {
                return;
            }
            Vector3 world = position;
            Vector3 scale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            parentValue?.children.Remove(this);
            parentValue = p;
            p?.children.Add(this);
            // Only world position and scale are kept across the parent change. Unity also keeps
            // the world rotation.
            if (worldPositionStays)
            {
                position = world;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(ps.x == 0 ? 0 : scale.x / ps.x, ps.y == 0 ? 0 : scale.y / ps.y, ps.z == 0 ? 0 : scale.z / ps.z);
            }
            Engine.ActiveChanged(gameObject, wasActive);
        }

        public Transform GetChild(int index) => children[index];

        public Transform Find(string n)
        {
            string[] parts = n.Split('/');
            Transform t = this;
            foreach (string part in parts)
            {
                t = t.children.Find(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            if (parentValue == null)
            {
                return;
            }
            parentValue.children.Remove(this);
            parentValue.children.Insert(Math.Clamp(index, 0, parentValue.children.Count), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

        public void SetAsFirstSibling() => SetSiblingIndex(0);

        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentValue)
            {
                if (t == p)
                {
                    return true;
                }
            }
            return false;
        }

        public void Translate(Vector3 translation) => position += translation;

        /// <summary>
        /// This stub adds axis times angle to the local Euler angles, while Unity rotates the
        /// transform about the axis by that many degrees.
        /// </summary>
        public void Rotate(Vector3 axis, float angle) => localRotation = Quaternion.Euler(localRotation.eulerAngles + axis.normalized * angle);

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
