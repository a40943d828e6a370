// Stand-in for the Unity engine (UnityEngine): logging, rendering/audio/animation/physics components that draw or play
// nothing, camera maths, no-input Input, Screen, SystemInfo, Resources, Caching, Security, attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine with no device and no drawing. Debug always passes each message to
    /// Application.FeedLog, and also to the console when EngineHost.LogToConsole is set; for
    /// exceptions it first unwraps reflection wrappers. Input.Tap records the pointed object and
    /// the number of the next frame. GetMouseButton and GetMouseButtonUp compare Time.frameCount
    /// against that number. Physics.Raycast hits that object only for a ray made by a camera, which
    /// sets Ray.m_Camera, and only until one frame after the press. Camera converts between screen,
    /// viewport and world points from Screen.width, Screen.height, its projection settings and its
    /// transform.
    /// </summary>
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
    public enum SystemLanguage { ChineseSimplified = 40 }
    public enum TouchPhase { Began = 0, Moved = 1, Ended = 3, Canceled = 4 }
    public enum KeyCode { Escape = 27 }

    public static class Debug
    {
        static void Write(object message, LogType type, string stack)
        {
            string text = message == null ? "Null" : message.ToString();
            if (EngineHost.LogToConsole) Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.FeedLog(text, stack ?? "", type);
        }
        public static void Log(object message) { Write(message, LogType.Log, null); }
        /// <summary>
        /// The context is ignored here, unlike Unity, which uses it to highlight that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) { Write(message, LogType.Log, null); }
        public static void LogWarning(object message) { Write(message, LogType.Warning, null); }
        public static void LogError(object message) { Write(message, LogType.Error, null); }
        public static void LogException(Exception e)
        {
            while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Write(e.GetType().Name + ": " + e.Message, LogType.Exception, e.StackTrace);
        }
    }

    // ---- attributes ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    // ---- assets (blank) ----
    public class ScriptableObject : Object { }
    public class Shader : Object
    {
        /// <summary>
        /// Any name yields a new Shader here, unlike Unity, where Shader.Find gives null for a
        /// shader that is not found.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }
    public class Texture : Object
    {
        public Texture() { }
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }
    public class Texture2D : Texture
    {
        Color[] m_Pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; m_Pixels = new Color[width * height]; }
        /// <summary>Encodes the pixels as an uncompressed PNG.</summary>
        public byte[] EncodeToPNG()
        {
            // No method ever writes m_Pixels, so the encoded image is always fully transparent
            // black, unlike Unity, which encodes the texture's actual pixels.
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++) { Color32 c = m_Pixels[y * width + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
            }
            var z = new System.IO.MemoryStream();
            using (var zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var ihdr = new System.IO.MemoryStream();
            WriteBE(ihdr, width); WriteBE(ihdr, height); ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            Chunk(png, "IHDR", ihdr.ToArray()); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static void WriteBE(System.IO.Stream s, int v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
        static void Chunk(System.IO.Stream s, string type, byte[] data)
        {
            WriteBE(s, data.Length);
            byte[] td = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(td, 0); data.CopyTo(td, 4);
            s.Write(td, 0, td.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte b in td) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            WriteBE(s, (int)~crc);
        }
    }
    public class Sprite : Object { }
    public class Font : Object { }
    public class TextAsset : Object { public string text { get; set; } }
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Shader shader { get; set; }
        public Color color { get; set; }
        public int renderQueue { get; set; }
        /// <summary>
        /// Both setters are ignored here, unlike Unity, where they set the named shader property on
        /// the material.
        /// </summary>
        public void SetFloat(string n, float v) { }
        public void SetTexture(string n, Texture t) { }
    }

    // ---- rendering components ----
    public class Renderer : Component
    {
        Material m_Material;
        Material[] m_Materials;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get { return m_Material ?? (m_Material = new Material((Shader)null) { name = name }); } set { m_Material = value; } }
        public Material[] materials { get { return m_Materials ?? (m_Materials = new[] { material }); } set { m_Materials = value; } }
    }
    public class SkinnedMeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }
    public class Light : Behaviour { }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public int cullingMask { get; set; } = -1;
        public float depth { get; set; }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.AllObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    Camera c = go.FindComponent(typeof(Camera)) as Camera;
                    if (c == null || !c.enabled) continue;
                    if (go.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        // Half extents of the view at distance d (world units).
        Vector2 Half(float d)
        {
            float hy = orthographic ? orthographicSize : d * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(hy * aspect, hy);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half(v.z);
            Vector3 local = new Vector3((v.x * 2f - 1f) * h.x, (v.y * 2f - 1f) * h.y, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            Vector2 h = Half(local.z);
            return new Vector3(h.x == 0f ? 0.5f : (local.x / h.x + 1f) * 0.5f, h.y == 0f ? 0.5f : (local.y / h.y + 1f) * 0.5f, local.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) { return new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z); }
        public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
        public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 a = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), b = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane + 1f));
            return new Ray(a, b - a) { m_Camera = this };
        }
        public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
    }

    // ---- audio ----
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        /// <summary>
        /// Always false, and both Play overloads and Pause do nothing, unlike Unity, where a source
        /// that was started reports true while its clip plays.
        /// </summary>
        public bool isPlaying { get { return false; } }
        public void Play() { }
        public void Play(ulong delay) { }
        public void Pause() { }
    }

    // ---- animation ----
    public class RuntimeAnimatorController : Object { }
    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }
        public float normalizedTime { get; internal set; }
    }
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Params = new Dictionary<int, object>();
        RuntimeAnimatorController m_Controller;
        int m_State;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller ?? (m_Controller = new RuntimeAnimatorController { name = gameObject.name }); }
            set { m_Controller = value; }
        }
        /// <summary>CRC-32 of the name, as a stable id.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name)) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
            return (int)~crc;
        }
        public void SetBool(string n, bool v) { m_Params[StringToHash(n)] = v; }
        public void Play(string state) { m_State = StringToHash(state); }
        public void Play(string state, int layer, float normalizedTime) { m_State = StringToHash(state); }
        public void Play(int stateHash) { m_State = stateHash; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { nameHash = m_State }; }
    }
    public class AnimationState { public string name; }
    public sealed class Animation : Behaviour, System.Collections.IEnumerable
    {
        readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
        public AnimationState this[string n] { get { AnimationState s; if (!m_States.TryGetValue(n, out s)) m_States[n] = s = new AnimationState { name = n }; return s; } }
        /// <summary>
        /// Both overloads always return true and play nothing, unlike Unity, which returns false
        /// when the animation cannot be played.
        /// </summary>
        public bool Play() { return true; }
        public bool Play(string n) { return true; }
        public AnimationState PlayQueued(string n) { return this[n]; }
        public void CrossFade(string n) { }
        public System.Collections.IEnumerator GetEnumerator() { return m_States.Values.GetEnumerator(); }
    }

    // ---- physics (a camera's ray hits the tapped object) ----
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }
    public class BoxCollider : Collider { public Vector3 size { get; set; } = Vector3.one; public Vector3 center { get; set; } }
    public class SphereCollider : Collider { }
    public enum CollisionFlags { None = 0 }
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        /// <summary>Moves by motion (no collisions in the stand-in).</summary>
        public CollisionFlags Move(Vector3 motion) { transform.position += motion; isGrounded = false; return CollisionFlags.None; }
    }
    public class ControllerColliderHit { }
    public static class Physics
    {
        // No geometry: a ray made by a camera (ScreenPointToRay) hits the object a person points at (Input.Tap), when it is
        // active, has an enabled collider, and its layer is in both the camera's cullingMask and the layerMask.
        static bool Hit(Ray ray, out RaycastHit hit, int layerMask)
        {
            hit = new RaycastHit();
            GameObject go = Input.s_Pointed;
            if (go == null || Time.frameCount > Input.s_DownFrame + 1 || !go.activeInHierarchy || ray.m_Camera == null || !ray.m_Camera.gameObject.activeInHierarchy) return false;
            int bit = 1 << go.layer;
            Collider c = go.GetComponent<Collider>();
            if ((ray.m_Camera.cullingMask & bit) == 0 || (layerMask & bit) == 0 || c == null || !c.enabled) return false;
            hit.collider = c; hit.point = go.transform.position; hit.distance = Vector3.Distance(ray.origin, hit.point);
            return true;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Hit(ray, out hit, -1); }
        /// <summary>
        /// maxDistance is ignored here, unlike Unity, which reports no hit beyond that distance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Hit(ray, out hit, -1); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Hit(ray, out hit, layerMask); }
    }

    // ---- input (no device: only a person's tap on a world object, Input.Tap) ----
    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
        internal static GameObject s_Pointed;
        internal static int s_DownFrame = -10;
        /// <summary>
        /// A person's tap on a world object: the mouse button goes down in the next frame and up in the one after, at the
        /// object's place, and camera rays hit that object (Physics). False if the object is inactive.
        /// </summary>
        public static bool Tap(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            s_Pointed = go; s_DownFrame = Time.frameCount + 1;
            Camera c = Camera.main;
            mousePosition = c != null ? c.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2, Screen.height / 2, 0f);
            return true;
        }
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Always 0 here, and GetAxis always returns 0, unlike Unity, which reports the device's
        /// current touches and axis values.
        /// </summary>
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static float GetAxis(string axisName) { return 0f; }
        public static bool GetKeyDown(KeyCode k) { return EngineHost.s_KeysDown.Contains(k); }
        public static bool GetMouseButton(int b) { return b == 0 && Time.frameCount == s_DownFrame; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && Time.frameCount == s_DownFrame; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && Time.frameCount == s_DownFrame + 1; }
    }

    // ---- screen / device ----
    public struct Resolution { public int width { get; set; } public int height { get; set; } public int refreshRate { get; set; } }
    public static class SleepTimeout { public const int SystemSetting = -2; }
    public static class Screen
    {
        /// <summary>Screen size in pixels (the host may change it).</summary>
        public static int width = 1280, height = 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
    }
    public static class SystemInfo
    {
        static string s_Id;
        /// <summary>A stable id for this machine (hash of the machine and user name).</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    byte[] h = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    s_Id = BitConverter.ToString(h).Replace("-", "").ToLowerInvariant();
                }
                return s_Id;
            }
        }
    }

    // ---- loading ----
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
    public static class Resources
    {
        /// <summary>Nothing is kept by the stand-in; answers a finished operation.</summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1f }; }
        public static void UnloadAsset(Object asset) { }
    }
    public static class Caching
    {
        /// <summary>The stand-in keeps no download cache: nothing is cached.</summary>
        public static bool IsVersionCached(string url, int version) { return false; }
    }
    public static class Security
    {
        /// <summary>Web-player socket policy; the stand-in needs none.</summary>
        public static bool PrefetchSocketPolicy(string ip, int atPort) { return true; }
    }
}
