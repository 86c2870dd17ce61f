// Stand-in for the Unity engine's Camera (no engine runs here, nothing is drawn): settings keep their
// values, and points convert between world, screen and viewport through the projection matrix.
namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1 }

    public class Camera : Behaviour
    {
        private float? m_aspect;
        private Matrix4x4? m_projection;

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; } = new Color(0.192f, 0.302f, 0.475f, 0.02f);
        public RenderTexture targetTexture { get; set; }

        private int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }

        public float aspect
        {
            get { return m_aspect ?? (float)pixelWidth / pixelHeight; }
            set { m_aspect = value; }
        }

        // The OpenGL-style perspective matrix of fieldOfView, aspect and the clip planes, unless one was set.
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (m_projection.HasValue) return m_projection.Value;
                float f = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f), n = nearClipPlane, far = farClipPlane;
                Matrix4x4 m = new Matrix4x4();
                m.m00 = f / aspect;
                m.m11 = f;
                m.m22 = -(far + n) / (far - n);
                m.m23 = -2f * far * n / (far - n);
                m.m32 = -1f;
                return m;
            }
            set { m_projection = value; }
        }

        public void ResetProjectionMatrix() { m_projection = null; }

        // Viewport x and y in 0..1 and z the distance in front of the camera.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Matrix4x4 p = projectionMatrix;
            float vz = -c.z;
            float w = p.m30 * c.x + p.m31 * c.y + p.m32 * vz + p.m33;
            float x = (p.m00 * c.x + p.m01 * c.y + p.m02 * vz + p.m03) / w;
            float y = (p.m10 * c.x + p.m11 * c.y + p.m12 * vz + p.m13) / w;
            return new Vector3((x + 1f) * 0.5f, (y + 1f) * 0.5f, c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Matrix4x4 p = projectionMatrix;
            float vz = -position.z;
            float w = p.m32 * vz + p.m33;
            float bx = (position.x * 2f - 1f) * w - p.m02 * vz - p.m03;
            float by = (position.y * 2f - 1f) * w - p.m12 * vz - p.m13;
            float det = p.m00 * p.m11 - p.m01 * p.m10;
            Vector3 c = new Vector3((bx * p.m11 - by * p.m01) / det, (p.m00 * by - p.m10 * bx) / det, position.z);
            return transform.position + transform.rotation * c;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * pixelWidth, position.y * pixelHeight, position.z); }
        public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        // Starts on the near plane.
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 further = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(near, further - near);
        }
    }
}
