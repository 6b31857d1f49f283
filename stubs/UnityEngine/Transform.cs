/*
 * Stand-in for Unity's Transform and RectTransform, kept plain: a world position is the parent's
 * plus the local one, rotations are Euler angles added down the tree, and scale is local only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        private Vector3 _localEulerAngles;
        public Vector3 localScale = Vector3.one;

        internal void CopyPlace(Transform old)
        {
            localPosition = old.localPosition;
            _localEulerAngles = old._localEulerAngles;
            localScale = old.localScale;
            parentValue = old.parentValue;
            if (parentValue != null) parentValue.children[parentValue.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (var child in children) child.parentValue = this;
        }

        public Transform parent { get { return parentValue; } set { SetParent(value); } }

        public Transform root { get { return parentValue == null ? this : parentValue.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            var world = position;
            var worldAngles = eulerAngles;
            parentValue?.children.Remove(this);
            parentValue = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = world;
                eulerAngles = worldAngles;
            }
        }

        public Vector3 position
        {
            get { return parentValue == null ? localPosition : parentValue.position + localPosition; }
            set { localPosition = parentValue == null ? value : value - parentValue.position; }
        }

        public Vector3 localEulerAngles
        {
            get { return new Vector3(Mathf.Repeat(_localEulerAngles.x, 360f), Mathf.Repeat(_localEulerAngles.y, 360f), Mathf.Repeat(_localEulerAngles.z, 360f)); }
            set { _localEulerAngles = value; }
        }

        public Vector3 eulerAngles
        {
            get { return parentValue == null ? localEulerAngles : Repeat(parentValue.eulerAngles + _localEulerAngles); }
            set { _localEulerAngles = parentValue == null ? value : value - parentValue.eulerAngles; }
        }

        static Vector3 Repeat(Vector3 v) { return new Vector3(Mathf.Repeat(v.x, 360f), Mathf.Repeat(v.y, 360f), Mathf.Repeat(v.z, 360f)); }

        public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        /// <summary>
        /// Subtracts the world position only, ignoring rotation and scale, while Unity's
        /// InverseTransformPoint applies the inverse of the whole transform.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }

        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude < 1e-12f) return;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -Mathf.Atan2(d.y, Mathf.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            eulerAngles = new Vector3(pitch, yaw, 0f);
        }

        /// <summary>Turns around a local axis by an angle in radians.</summary>
        public void RotateAroundLocal(Vector3 axis, float angle)
        {
            _localEulerAngles += axis.normalized * (angle * Mathf.Rad2Deg);
        }

        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// A fixed 100 by 100 rectangle that nothing here updates, while Unity computes rect from
        /// anchors, pivot and size.
        /// </summary>
        public Rect rect = new Rect(0f, 0f, 100f, 100f);

        /// <summary>
        /// Maps straight onto localPosition x and y, ignoring anchors and pivot, which Unity takes
        /// into account.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
