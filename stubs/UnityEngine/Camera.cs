// Stand-in for Unity's UnityEngine.Camera (the engine is not among the sources): an orthographic camera at
// its transform's position looking along +z; the view fills the Screen and is 2 * orthographicSize world
// units high.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private static readonly List<Camera> cameras = new List<Camera>();

        public float orthographicSize = 5f;

        public Camera()
        {
            cameras.Add(this);
        }

        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera", or null.
        /// </summary>
        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c == null);
                return cameras.Find(c => c.isActiveAndEnabled && c.tag == "MainCamera");
            }
        }

        private float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        /// <summary>
        /// World point to pixels; z is the distance in front of the camera.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(Screen.width / 2f + d.x / UnitsPerPixel, Screen.height / 2f + d.y / UnitsPerPixel, d.z);
        }

        /// <summary>
        /// Pixels (z: distance in front of the camera) to world point.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var offset = new Vector3((position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);
            return transform.position + offset;
        }

        /// <summary>
        /// The ray from the camera's plane through the screen point, along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
        }
    }
}
