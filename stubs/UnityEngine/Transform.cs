// Stand-in for Unity's UnityEngine.Transform (the engine is not rebuilt here): the parent tree with
// sibling order, and local and world position, rotation and scale kept consistent.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos = Vector3.zero;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 scale = Vector3.one;

        /// <summary>
        /// Hands the tree and the local values over to the RectTransform that replaces this one.
        /// </summary>
        internal void MoveTo(Transform other)
        {
            other.localPos = localPos;
            other.localRot = localRot;
            other.scale = scale;
            other.parentTransform = parentTransform;
            List<Transform> siblings = Siblings;
            siblings[siblings.IndexOf(this)] = other;
            other.children.AddRange(children);
            foreach (Transform child in children)
            {
                child.parentTransform = other;
            }
            children.Clear();
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (newParent == parentTransform)
            {
                return;
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            SceneRoots home = root.gameObject.home;
            Siblings.Remove(this);
            parentTransform = newParent;
            if (newParent == null)
            {
                gameObject.home = home;
            }
            Siblings.Add(this);
            if (worldPositionStays)
            {
                rotation = worldRot;
                position = worldPos;
                Vector3 parentScale = newParent == null ? Vector3.one : newParent.lossyScale;
                scale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
            }
            Engine.HierarchyActivityChanged(gameObject, wasActive);
        }

        private static float Divide(float a, float b)
        {
            return b == 0f ? a : a / b;
        }

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// The product of each ancestor's local scale axis by axis, ignoring rotation;
        /// TransformPoint and InverseTransformPoint build on it, so they agree with Unity when
        /// scales are uniform or rotations keep axes aligned, but under a rotated parent with
        /// non-uniform scale Unity's matrix-based results differ.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                if (parentTransform == null)
                {
                    return scale;
                }
                return Vector3.Scale(parentTransform.lossyScale, scale);
            }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 TransformPoint(Vector3 point)
        {
            return position + rotation * Vector3.Scale(lossyScale, point);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(Divide(local.x, s.x), Divide(local.y, s.y), Divide(local.z, s.z));
        }

        /// <summary>
        /// Moves along this object's own axes, as Unity's default Space.Self does.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + rotation * translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list in this stub,
        /// whereas Unity throws a UnityException saying the child is out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        internal List<Transform> Siblings
        {
            get { return parentTransform != null ? parentTransform.children : gameObject.home.roots; }
        }

        public int GetSiblingIndex()
        {
            return Siblings.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = Siblings;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }
    }
}
