// Stand-in for UnityEngine.Transform (Unity engine): position, rotation and scale local to the
// parent, the world values worked out through the hierarchy, and the children.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        Vector3 localPos = Vector3.zero;
        Quaternion localRot = Quaternion.identity;
        Vector3 localScl = Vector3.one;

        public Vector3 localPosition {
            get { return localPos; }
            set { localPos = value; }
        }

        public Quaternion localRotation {
            get { return localRot; }
            set { localRot = value; }
        }

        public Vector3 localScale {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 position {
            get { return parentTransform == null ? localPos : parentTransform.TransformPoint(localPos); }
            set { localPos = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        // The scale along the object's own axes (rotation in the parents is not folded in).
        public Vector3 lossyScale {
            get { return parentTransform == null ? localScl : Vector3.Scale(parentTransform.lossyScale, localScl); }
        }

        public Vector3 eulerAngles {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles {
            get { return localRot.eulerAngles; }
            set { localRot = Quaternion.Euler(value); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 point) {
            Vector3 p = localPos + localRot * Vector3.Scale(localScl, point);
            return parentTransform == null ? p : parentTransform.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            if (parentTransform != null) {
                point = parentTransform.InverseTransformPoint(point);
            }
            Vector3 p = Quaternion.Inverse(localRot) * (point - localPos);
            return new Vector3(p.x / localScl.x, p.y / localScl.y, p.z / localScl.z);
        }

        // Setting keeps the world position, rotation and scale, as Unity does.
        public Transform parent {
            get { return parentTransform; }
            set {
                if (ReferenceEquals(value, parentTransform)) {
                    return;
                }
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                Link(value);
                position = pos;
                rotation = rot;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScl = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
                Scene.Refresh(gameObject);
            }
        }

        // Moves this under newParent with no change to the local values.
        internal void Link(Transform newParent) {
            if (parentTransform != null) {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null) {
                newParent.children.Add(this);
            }
        }

        // A child by name; inactive children are found too.
        public Transform Find(string name) {
            // Only direct children with this exact name match. Unity's Transform.Find also accepts
            // a slash-separated path such as "a/b" to reach deeper descendants.
            foreach (Transform child in children) {
                if (child.name == name) {
                    return child;
                }
            }
            return null;
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) {
            // An index out of range throws ArgumentOutOfRangeException from the list here. Unity
            // throws a UnityException reporting that the transform child is out of bounds.
            return children[index];
        }

        public IEnumerator GetEnumerator() {
            return children.ToArray().GetEnumerator();
        }
    }
}
