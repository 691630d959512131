// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, local and world placement) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
        public Vector3 localScale { get { return localScl; } set { localScl = value; } }
        public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

        // World values follow the parent chain (position, rotation and scale of every parent).
        public Vector3 position
        {
            get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
            set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRot : parentT.rotation * localRot; }
            set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = localPos + localRot * Vector3.Scale(localScl, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            return Divide(Quaternion.Inverse(localRot) * (p - localPos), localScl);
        }
        static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), relativeTo);
        }
        public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
        {
            Quaternion q = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self) localRot = localRot * q;
            else rotation = q * rotation;
        }

        public Transform parent { get { return parentT; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentT)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            Attach(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p == null ? ws : Divide(ws, p.lossyScale);
            }
            Runtime.Refresh(gameObject);
        }
        // Moves this under p as its last child, keeping the local values; no lifecycle calls.
        internal void Attach(Transform p)
        {
            if (parentT != null) parentT.children.RemoveAt(parentT.IndexOf(this));
            parentT = p;
            if (p != null) p.children.Add(this);
        }

        public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public int GetSiblingIndex()
        {
            if (parentT != null) return parentT.IndexOf(this);
            int i = 0;
            foreach (GameObject go in Runtime.objects)
            {
                if (go.transform == this) return i;
                if (go.transform.parentT == null) i++;
            }
            return 0;
        }
        public void SetSiblingIndex(int index)
        {
            // For a root object this does nothing, whereas Unity reorders the scene's root
            // objects.
            if (parentT == null) return;
            List<Transform> list = parentT.children;
            list.RemoveAt(parentT.IndexOf(this));
            list.Insert(index < 0 ? 0 : index > list.Count ? list.Count : index, this);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

        // By reference: destroyed objects compare equal to each other.
        internal int IndexOf(Transform child) { return children.FindIndex(c => ReferenceEquals(c, child)); }

        internal void CollectTree(List<Transform> list)
        {
            list.Add(this);
            foreach (Transform c in children) c.CollectTree(list);
        }
    }

    // anchoredPosition is the local position's x and y; sizeDelta is the size of the rect.
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// There are no anchors: Unity measures anchoredPosition from the anchor reference point,
        /// and sizeDelta equals the rect size only when the anchors coincide.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
