// Stand-in for the Unity engine (Camera, Screen): cameras hold their settings and map points between viewport and world; rendering only clears the target.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity also has Depth, which this stub lacks.
    /// </summary>
    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Nothing = 4
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // The screen is a portrait phone's.
    public static class Screen
    {
        /// <summary>
        /// These are fixed, settable numbers here. In Unity, Screen.width and Screen.height are
        /// read-only and give the real display size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public class Camera : Behaviour
    {
        [SerializeField] private bool m_Orthographic;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private float m_NearClipPlane = 0.3f;
        [SerializeField] private float m_FarClipPlane = 1000f;
        [SerializeField] private CameraClearFlags m_ClearFlags = CameraClearFlags.Skybox;
        [SerializeField] private Color m_BackgroundColor = new Color(0.19215687f, 0.3019608f, 0.4745098f, 0f);
        [SerializeField] private RenderTexture m_TargetTexture;

        // The first enabled camera tagged "MainCamera" among the active objects.
        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.CompareTag("MainCamera")); }
        }

        public static Camera[] allCameras
        {
            get { return FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray(); }
        }

        public static int allCamerasCount
        {
            get { return allCameras.Length; }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        public float nearClipPlane
        {
            get { return m_NearClipPlane; }
            set { m_NearClipPlane = value; }
        }

        public float farClipPlane
        {
            get { return m_FarClipPlane; }
            set { m_FarClipPlane = value; }
        }

        public CameraClearFlags clearFlags
        {
            get { return m_ClearFlags; }
            set { m_ClearFlags = value; }
        }

        public Color backgroundColor
        {
            get { return m_BackgroundColor; }
            set { m_BackgroundColor = value; }
        }

        public RenderTexture targetTexture
        {
            get { return m_TargetTexture; }
            set { m_TargetTexture = value; }
        }

        // Nothing is drawn: a camera that clears leaves its target filled with the background colour.
        public void Render()
        {
            // Each camera with Skybox or SolidColor fills its whole target. The viewport rect,
            // depth and culling are not applied here, as they are in Unity.
            if (m_ClearFlags == CameraClearFlags.SolidColor || m_ClearFlags == CameraClearFlags.Skybox)
            {
                (m_TargetTexture != null ? m_TargetTexture : RenderTexture.Screen).Fill = m_BackgroundColor;
            }
        }

        // Viewport (0..1, 0..1) to world, z being the distance along the camera's forward axis.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float halfWidth = halfHeight * Aspect;
            var t = transform;
            return t.position + t.right * ((position.x * 2f - 1f) * halfWidth) + t.up * ((position.y * 2f - 1f) * halfHeight) + t.forward * position.z;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var t = transform;
            var local = position - t.position;
            float z = Vector3.Dot(local, t.forward);
            float halfHeight = HalfHeightAt(z);
            float halfWidth = halfHeight * Aspect;
            return new Vector3(Vector3.Dot(local, t.right) / (2f * halfWidth) + 0.5f, Vector3.Dot(local, t.up) / (2f * halfHeight) + 0.5f, z);
        }

        private float HalfHeightAt(float distance)
        {
            return m_Orthographic ? m_OrthographicSize : distance * (float)Math.Tan(m_FieldOfView * Math.PI / 360.0);
        }

        private float Aspect
        {
            get
            {
                return m_TargetTexture != null
                    ? (float)m_TargetTexture.width / m_TargetTexture.height
                    : (float)Screen.width / Screen.height;
            }
        }
    }
}
