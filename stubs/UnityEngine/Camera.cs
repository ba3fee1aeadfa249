// Stand-in for UnityEngine.Camera: the main camera and its screen/world mapping (orthographic or perspective), from the
// camera's transform and Screen.width/height.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;

        // The enabled camera tagged MainCamera (the lowest depth first, as Unity picks).
        public static Camera main =>
            FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled && c.CompareTag("MainCamera")).OrderBy(c => c.depth).FirstOrDefault();

        /// <summary>
        /// Unity sizes this to the camera's viewport rect. This stub has no rect, so the width, the
        /// height and the aspect below always follow the whole screen.
        /// </summary>
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;
        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

        // Half the view's height at a distance in front of the camera.
        private float HalfHeight(float distance) =>
            orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeight(position.z), halfWidth = halfHeight * aspect;
            var t = transform;
            return t.position + t.right * ((position.x * 2f - 1f) * halfWidth) + t.up * ((position.y * 2f - 1f) * halfHeight) +
                   t.forward * position.z;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var t = transform;
            var local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float halfHeight = HalfHeight(local.z), halfWidth = halfHeight * aspect;
            if (halfHeight == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / halfWidth * 0.5f + 0.5f, local.y / halfHeight * 0.5f + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(origin, transform.forward);
            }

            // Unity starts a perspective ray on the near plane, but here it starts at the camera's
            // own position.
            var far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
            return new Ray(transform.position, far - transform.position);
        }
    }
}
