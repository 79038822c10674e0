// Stand-in for the Unity engine (UnityEngine), which is not on this machine: the objects, components, time,
// input, saved settings and textures that the game's scripts use, with only the members that they (or the
// example, as the Unity player) call, and Engine, the player loop that the host drives frame by frame.
// Nothing renders: the screen is blank. The device's Java bridge prints its calls, as there is no device.
using System.Collections;
using System.Diagnostics;
using System.Numerics;
using System.Reflection;
using System.Text.Json;
using StbImageWriteSharp;

namespace UnityEngine
{
    /// <summary>The player loop: the host loads a scene by name (SceneBuilder builds its objects) and runs
    /// frames; the engine wakes and starts behaviours, updates them, fires Invoke calls and steps coroutines.</summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static readonly List<GameObject> Objects = new();
        public static readonly HashSet<string> Held = new();
        public static Action<string> SceneBuilder;
        public static string Scene;
        public static bool Quitting;
        internal static string pending;
        internal static double time;
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new();
        internal static readonly List<IEnumerator> coroutines = new();
        static bool building;
        static double physics;

        public static void Load(string scene)
        {
            Objects.Clear(); invokes.Clear(); coroutines.Clear();
            pending = null; Scene = scene;
            building = true;
            SceneBuilder(scene);
            building = false;
            foreach (var go in Objects.ToArray()) Wake(go);
            StartAll();
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            StartAll();
            for (physics += Time.deltaTime; physics >= Time.fixedDeltaTime - 1e-6; physics -= Time.fixedDeltaTime)
                foreach (var b in Live()) Call(b, "FixedUpdate");
            foreach (var b in Live()) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= time + 1e-6).ToArray())
            {
                invokes.Remove(i);
                Call(i.target, i.method);
            }
            foreach (var c in coroutines.ToArray())
                if (!c.MoveNext()) coroutines.Remove(c);
            if (pending != null) Load(pending);
        }

        internal static void Wake(GameObject go)
        {
            if (building || !go.activeSelf) return;
            foreach (var b in go.GetComponents<MonoBehaviour>().Where(b => !b.awoken))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static MonoBehaviour[] Live() =>
            Objects.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToArray();

        static void StartAll()
        {
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        internal static void Call(MonoBehaviour target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Object
    {
        public string name;
        /// <summary>
        /// Only a null reference counts as false here, while in Unity a destroyed object also
        /// converts to false.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null;
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.Objects.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<T>()).FirstOrDefault();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            // The transform is made outside the component list, so GetComponent<Transform>() finds
            // nothing until one is added; in Unity it is always found.
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        /// <summary>
        /// Activation here only runs Awake, and OnEnable or OnDisable are never called, as Unity
        /// would do.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is Transform t) transform = t;
            Engine.Wake(this);
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            // A method that no component has is skipped silently here, while Unity by default logs
            // that the message had no receiver.
            foreach (var b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
        }

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.Objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.time + time));

        public void StartCoroutine(IEnumerator routine)
        {
            // What each yield returns is not read here, so the routine resumes once a frame, while
            // Unity would wait out a WaitForSeconds or a nested coroutine.
            if (routine.MoveNext()) Engine.coroutines.Add(routine);
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Identity;

        public void Rotate(Vector3 eulers) =>
            rotation *= Quaternion.CreateFromYawPitchRoll(eulers.y * MathF.PI / 180, eulers.x * MathF.PI / 180, eulers.z * MathF.PI / 180);

        public void RotateAroundLocal(Vector3 axis, float angle) =>
            rotation *= Quaternion.CreateFromAxisAngle(System.Numerics.Vector3.Normalize(new(axis.x, axis.y, axis.z)), angle);
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public static class RectTransformUtility
    {
        // A screen-space canvas: the local point is the screen point less the rect's pivot position.
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = new Vector2(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
            return true;
        }
    }

    public record struct Vector2(float x, float y);

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 operator *(float d, Vector3 a) => new(d * a.x, d * a.y, d * a.z);
    }

    public record struct Rect(float x, float y, float width, float height)
    {
        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new(1, 1, 1, 1);
        public static Color green => new(0, 1, 0, 1);
    }

    public record struct Color32(byte r, byte g, byte b, byte a);

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)MathF.Floor(f);
        public static int RoundToInt(float f) => (int)MathF.Round(f);
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// Each frame counts as a fixed 0.02 s times timeScale, while Unity measures the real time
        /// the frame took.
        /// </summary>
        public static float deltaTime => Engine.Step * timeScale;
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.Held.Contains(key.ToString());
        /// <summary>
        /// This is true for every frame the button is held, unlike Unity, where it is true only in
        /// the frame it goes down.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => Engine.Held.Contains(buttonName);
    }

    /// <summary>Saved settings, kept as JSON in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, string> Prefs => prefs ??= System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0;
        public static string GetString(string key) => Prefs.TryGetValue(key, out var v) ? v : "";
        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            // Each change is written to the file at once, while Unity writes to disk on
            // PlayerPrefs.Save or on quitting.
            Save();
        }

        public static void DeleteAll()
        {
            prefs = new();
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
        }
    }

    public static class Application
    {
        public static string persistentDataPath =>
            Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "PersistentData");
        public static bool isEditor => false;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.Quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, while Unity reports the real window or display size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class AudioSource : Behaviour
    {
        public void Play() => Debug.Log(gameObject.name + " plays");
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Material : Object { }
    public class Light : Behaviour { public float intensity = 1; }
    public class Canvas : Behaviour { }
    public class Camera : Behaviour { }
    public class GUITexture : Behaviour { }
    public class Collider : Component { }
    public class Collision { public GameObject gameObject; }
    public class WaitForEndOfFrame { }
    // Named by a using alias in ForcedReset; nothing of it is called.
    public static class Random { }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored, so nothing is added automatically, as Unity would do when
        /// the component with the attribute is added.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }

    public class Texture2D : Object
    {
        public int width, height;
        public bool isReadable = true;
        Color32[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>
        /// The given array itself is kept, with no length check, while Unity copies the colours and
        /// rejects an array of the wrong size.
        /// </summary>
        public void SetPixels32(Color32[] colors) => pixels = colors;

        public Color32[] GetPixels32() => isReadable ? pixels
            : throw new UnityException($"Texture '{name}' is not readable, the texture memory can not be accessed from scripts.");

        // Reads the screen into the texture: nothing renders, so the screen is blank (black).
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < source.height; y++)
                for (int x = 0; x < source.width; x++)
                    pixels[(destY + y) * width + destX + x] = new Color32(0, 0, 0, 255);
        }

        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            var data = new byte[pixels.Length * 4];
            for (int i = 0; i < pixels.Length; i++)
            {
                var p = pixels[(height - 1 - i / width) * width + i % width]; // PNG rows run top down
                (data[4 * i], data[4 * i + 1], data[4 * i + 2], data[4 * i + 3]) = (p.r, p.g, p.b, p.a);
            }
            using var png = new MemoryStream();
            new ImageWriter().WritePng(data, width, height, ColorComponents.RedGreenBlueAlpha, png);
            return png.ToArray();
        }

        /// <summary>
        /// The pixels are read even when isReadable is false, while Unity throws, as GetPixels32
        /// does here.
        /// </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)MathF.Floor(x), y0 = (int)MathF.Floor(y);
            Vector4 At(int px, int py)
            {
                var c = pixels[Math.Clamp(py, 0, height - 1) * width + Math.Clamp(px, 0, width - 1)];
                return new Vector4(c.r, c.g, c.b, c.a) / 255;
            }
            var s = Vector4.Lerp(Vector4.Lerp(At(x0, y0), At(x0 + 1, y0), x - x0), Vector4.Lerp(At(x0, y0 + 1), At(x0 + 1, y0 + 1), x - x0), y - y0);
            return new Color(s.X, s.Y, s.Z, s.W);
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
    }

    /// <summary>The device's Java bridge: there is no Android device here, so each call is printed.</summary>
    public class AndroidJavaObject
    {
        private protected string className;
        private protected AndroidJavaObject() { }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log($"Android: new {className}({string.Join(", ", args)})");
        }

        public void Call(string methodName, params object[] args) =>
            Debug.Log($"Android: {className}.{methodName}({string.Join(", ", args)})");

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Result<T>($"{className}.{methodName}()");
        }

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Result<T>(typeof(T) == typeof(string) ? fieldName : $"{className}.{fieldName}");
        public override string ToString() => className;

        static T Result<T>(string name) =>
            (T)(typeof(T) == typeof(string) ? name : (object)new AndroidJavaObject { className = name });
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) => this.className = className;
    }
}
