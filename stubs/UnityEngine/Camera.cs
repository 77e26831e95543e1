// Stand-in for UnityEngine.Camera: an orthographic camera at its transform's position and rotation
// (unturned it looks along +z), on a 2048x1536 screen; the point conversions are real math.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private const float NEAR_CLIP = 0.3f;

        internal static readonly List<Camera> s_all = new List<Camera>();

        public float orthographicSize = 5f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in s_all)
                {
                    if (c._IsLive && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        internal bool _IsLive { get { return this && enabled && gameObject.activeInHierarchy; } }

        // The camera's right, up and forward directions in the world.
        private Vector3 _Axis(Vector3 local)
        {
            return transform.rotation._Rotate(local);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            return transform.position + _Axis(new Vector3((p.x * 2 - 1) * orthographicSize * aspect, (p.y * 2 - 1) * orthographicSize, p.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            return new Vector3((Vector3.Dot(d, _Axis(new Vector3(1, 0, 0))) / (orthographicSize * aspect) + 1) / 2,
                (Vector3.Dot(d, _Axis(new Vector3(0, 1, 0))) / orthographicSize + 1) / 2, Vector3.Dot(d, _Axis(new Vector3(0, 0, 1))));
        }

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(p));
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, NEAR_CLIP)), _Axis(new Vector3(0, 0, 1)));
        }
    }
}
