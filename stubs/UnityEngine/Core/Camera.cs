// Stands in for Unity's Camera: plain math conversions between world, viewport and screen (720x1280).
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        private static readonly System.Collections.Generic.List<Camera> cameras = new System.Collections.Generic.List<Camera>();
        public Camera() { cameras.Add(this); }

        public static Camera main
        {
            get
            {
                cameras.RemoveAll(c => c.destroyed);
                foreach (var c in cameras)
                    if (c.enabled && c.gameObject != null && c.gameObject.tag == "MainCamera" && c.gameObject.activeInHierarchy) return c;
                return null;
            }
        }
        /// <summary>
        /// Here this simply returns main. In Unity it is the camera that is rendering at that
        /// moment, and it is null outside rendering.
        /// </summary>
        public static Camera current => main;
        public static Camera[] allCameras => cameras.FindAll(c => !c.destroyed && c.isActiveAndEnabled).ToArray();
        public static int allCamerasCount => allCameras.Length;

        /// <summary>
        /// New cameras start orthographic in this stub, while a Camera added in Unity starts in
        /// perspective.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int pixelWidth => (int)(Screen.width * rect.width);
        public int pixelHeight => (int)(Screen.height * rect.height);
        public float aspect => (float)pixelWidth / pixelHeight;
        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);

        private float HalfHeightAt(float distance) => orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var local = transform.InverseTransformPoint(world);
            var hh = HalfHeightAt(local.z);
            if (hh == 0f) hh = 1f;
            return new Vector3(local.x / (hh * aspect) * 0.5f + 0.5f, local.y / hh * 0.5f + 0.5f, local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 vp)
        {
            var hh = HalfHeightAt(vp.z);
            return transform.TransformPoint(new Vector3((vp.x - 0.5f) * 2f * hh * aspect, (vp.y - 0.5f) * 2f * hh, vp.z));
        }
        public Vector3 ViewportToScreenPoint(Vector3 vp) => new Vector3(pixelRect.x + vp.x * pixelWidth, pixelRect.y + vp.y * pixelHeight, vp.z);
        public Vector3 ScreenToViewportPoint(Vector3 sp) => new Vector3((sp.x - pixelRect.x) / pixelWidth, (sp.y - pixelRect.y) / pixelHeight, sp.z);
        public Vector3 WorldToScreenPoint(Vector3 world) => ViewportToScreenPoint(WorldToViewportPoint(world));
        public Vector3 ScreenToWorldPoint(Vector3 sp) => ViewportToWorldPoint(ScreenToViewportPoint(sp));
        public Ray ScreenPointToRay(Vector3 sp) => ViewportPointToRay(ScreenToViewportPoint(sp));
        public Ray ViewportPointToRay(Vector3 vp)
        {
            if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(vp.x, vp.y, nearClipPlane)), transform.forward);
            var near = ViewportToWorldPoint(new Vector3(vp.x, vp.y, nearClipPlane));
            return new Ray(near, near - transform.position);
        }
    }
}
