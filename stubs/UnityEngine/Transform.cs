// Stand-in for Unity's Transform and RectTransform: a parent/child hierarchy with local and world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public int GetSiblingIndex()
        {
            if (parentTransform != null) return parentTransform.children.IndexOf(this);
            return gameObject.isAsset ? 0 : Engine.roots.IndexOf(gameObject);
        }

        public void SetSiblingIndex(int index)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
                parentTransform.children.Insert(Mathf.Clamp(index, 0, parentTransform.children.Count), this);
            }
            else if (!gameObject.isAsset)
            {
                Engine.roots.Remove(gameObject);
                Engine.roots.Insert(Mathf.Clamp(index, 0, Engine.roots.Count), gameObject);
            }
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentTransform) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.isAsset) Engine.roots.Add(gameObject);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
            if (wasActive != gameObject.activeInHierarchy) Engine.RefreshActive(gameObject);
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, point);
            return parentTransform == null ? local : parentTransform.TransformPoint(local);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            if (parentTransform != null) point = parentTransform.InverseTransformPoint(point);
            Vector3 v = Quaternion.Inverse(localRotation) * (point - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d != Vector3.zero) rotation = Quaternion.LookRotation(d);
        }

        public Transform Find(string n)
        {
            var parts = n.Split(new[] { '/' }, 2);
            foreach (var child in children)
            {
                if (child.name != parts[0]) continue;
                var found = parts.Length == 1 ? child : child.Find(parts[1]);
                if (found != null) return found;
            }
            return null;
        }

        public Transform FindChild(string n) { return Find(n); }

        internal void ToRect()
        {
            if (this is RectTransform) return;
            var rect = new RectTransform { localPosition = localPosition, localRotation = localRotation, localScale = localScale };
            rect.parentTransform = parentTransform;
            rect.children = children;
            foreach (var child in children) child.parentTransform = rect;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(this)] = rect;
            var go = gameObject;
            go.components[go.components.IndexOf(this)] = rect;
            rect.gameObject = go;
            go.transform = rect;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// Read and written straight as localPosition x and y, ignoring anchors and pivot, unlike
        /// Unity, which measures it from the anchor reference point.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
