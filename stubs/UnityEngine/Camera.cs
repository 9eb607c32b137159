// Stand-in for UnityEngine's Camera: a perspective view from its transform (looking along forward)
// over the whole screen, with the conversions between world, viewport and screen points.
using System;

namespace UnityEngine {

    public class Camera : Behaviour {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main {
            get {
                foreach (GameObject go in Engine.objects.ToArray()) {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy || !go) continue;
                    foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
                }
                return null;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        float tanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); } }

        // x and y from 0 to 1 across the view, z the depth in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position) {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = p.z * tanHalf;
            if (h == 0f) return new Vector3(0.5f, 0.5f, 0f);
            return new Vector3(0.5f + p.x / (h * aspect) / 2f, 0.5f + p.y / h / 2f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) {
            float h = position.z * tanHalf;
            Vector3 p = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, position.z);
            return transform.position + transform.rotation * p;
        }

        // Pixels from the bottom left, z the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        // From the near plane through the screen point.
        public Ray ScreenPointToRay(Vector3 position) {
            Vector3 start = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(start, start - transform.position);
        }
    }
}
