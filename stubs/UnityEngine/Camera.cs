// Stand-in for UnityEngine.Camera (Unity engine): draws nothing; the projection maths is real. The
// camera sits at its transform and looks down its local +z.
using System;

namespace UnityEngine {
    public sealed class Camera : Behaviour {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
        [NonSerialized] bool customProjection;
        [NonSerialized] Matrix4x4 projection;

        // The first enabled camera tagged "MainCamera", as Unity finds it; null when there is none.
        public static Camera main {
            get {
                foreach (Object o in FindObjectsOfType(typeof(Camera))) {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.CompareTag("MainCamera")) {
                        return c;
                    }
                }
                return null;
            }
        }

        public float aspect { get { return Screen.width / (float)Screen.height; } }

        // Unity's (OpenGL style) perspective projection from the field of view, unless one was set.
        public Matrix4x4 projectionMatrix {
            get {
                if (customProjection) {
                    return projection;
                }
                Matrix4x4 m = new Matrix4x4();
                float depth = farClipPlane - nearClipPlane;
                float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
                m.m00 = f / aspect;
                m.m11 = f;
                m.m22 = -(farClipPlane + nearClipPlane) / depth;
                m.m23 = -2f * farClipPlane * nearClipPlane / depth;
                m.m32 = -1f;
                return m;
            }
            set {
                projection = value;
                customProjection = true;
            }
        }

        // x and y from 0 to 1 across the view, z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position) {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Matrix4x4 p = projectionMatrix;
            // Camera space looks down -z, as Unity's worldToCameraMatrix does.
            float x = p.m00 * v.x + p.m01 * v.y - p.m02 * v.z + p.m03;
            float y = p.m10 * v.x + p.m11 * v.y - p.m12 * v.z + p.m13;
            float w = p.m30 * v.x + p.m31 * v.y - p.m32 * v.z + p.m33;
            return new Vector3((x / w + 1f) * 0.5f, (y / w + 1f) * 0.5f, v.z);
        }

        // Pixels from the bottom left of the screen, z the distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }
}
