// Stand-in for the Unity engine: cameras, renderers, materials, textures, animation and audio only hold the
// values the scripts set; nothing is drawn, animated or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        internal float fieldOfView = 60f;
        internal int pixelWidth { get { return 1280; } }
        public int pixelHeight { get { return 720; } }

        // The camera tagged MainCamera, as in the engine.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        float Tan { get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = (position.x / pixelWidth * 2 - 1) * Tan * pixelWidth / pixelHeight;
            float y = (position.y / pixelHeight * 2 - 1) * Tan;
            return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1)));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = WorldToScreenPoint(position);
            return new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformDirection(position - transform.position);
            if (local.z == 0) return new Vector3(pixelWidth / 2f, pixelHeight / 2f, 0);
            float x = local.x / local.z / (Tan * pixelWidth / pixelHeight), y = local.y / local.z / Tan;
            return new Vector3((x + 1) / 2 * pixelWidth, (y + 1) / 2 * pixelHeight, local.z);
        }
    }

    // A blank texture: every pixel clear.
    public class Texture2D : Object
    {
        public int width = 1, height = 1;
        public Color[] GetPixels32() { return new Color[width * height]; }
        public Color GetPixelBilinear(float u, float v) { return new Color(0, 0, 0, 0); }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
        public void SetTextureOffset(string name, Vector2 value) { mainTextureOffset = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool isEnabled = true;
        public Material material;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class Cloth : Component
    {
        public CapsuleCollider[] capsuleColliders;
    }

    public class RuntimeAnimatorController : Object { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters[name] = false; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class SystemInfo
    {
        public static int systemMemorySize { get { return 4096; } }
        public static int graphicsMemorySize { get { return 1024; } }
        public static bool graphicsMultiThreaded { get { return true; } }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) { level = index; }
    }

    public class UnityException : System.Exception { }
}
