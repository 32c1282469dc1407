/*
 * Stand-in for the Unity engine (namespace UnityEngine), which these machines lack. It holds only the
 * members the cashier scripts call, written from their calls: an object tree of GameObjects and
 * Components, the MonoBehaviour lifecycle, assets read from folders, JsonUtility over
 * System.Text.Json, and Java classes reached as the C# classes of the same full name. EngineHost
 * is not Unity's: it is the handle a host uses to run frames and press keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using com.unity3d.player;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 one { get { return new Vector2(1, 1); } }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }

        public static int Max(int a, int b)
        {
            return Math.Max(a, b);
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        WindowsPlayer = 2,
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork,
    }

    public enum LogType
    {
        Error,
        Log,
        Exception,
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32,
    }

    public class SerializeField : Attribute
    {
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public static class Time
    {
        /// <summary>
        /// Only EngineHost.Step moves it, by the full step; Unity caps one frame's step at
        /// Time.maximumDeltaTime.
        /// </summary>
        public static float time { get; internal set; }
        /// <summary>
        /// Changes only between frames and equals time here; Unity's reads the real clock at each
        /// call.
        /// </summary>
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;

        /// <summary>Set by the host: the device the scripts believe they run on.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>The player's data folder: Resources/ and StreamingAssets/ lie in it.</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory;

        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataPath, "StreamingAssets"); }
        }

        /// <summary>
        /// Only raises quitting, on any platform; Unity ignores Quit in the editor and ends the
        /// player, while here the program goes on until its host stops.
        /// </summary>
        public static void Quit()
        {
            if (quitting != null)
            {
                quitting();
            }
        }

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            if (logMessageReceived != null)
            {
                logMessageReceived(condition, stackTrace, type);
            }
            if (logMessageReceivedThreaded != null)
            {
                logMessageReceivedThreaded(condition, stackTrace, type);
            }
        }

        internal static void Reset()
        {
            logMessageReceived = null;
            logMessageReceivedThreaded = null;
            quitting = null;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Reaches only the log listeners; nothing is written when none is subscribed, whereas
        /// Unity also writes the message to its console and log file.
        /// </summary>
        public static void Log(object message)
        {
            Application.Log(Convert.ToString(message), string.Empty, LogType.Log);
        }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json writes public properties, which Unity's JsonUtility does not, and
        /// leaves out the [SerializeField] private fields that Unity's JsonUtility writes.
        /// </summary>
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            Converters = { new NullStringAsEmpty() },
        };

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return default(T);
            }
            return JsonSerializer.Deserialize<T>(json, options);
        }

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        /// <summary>Unity writes a null string field as "".</summary>
        private class NullStringAsEmpty : JsonConverter<string>
        {
            public override bool HandleNull { get { return true; } }

            public override string Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
            {
                return reader.GetString();
            }

            public override void Write(Utf8JsonWriter writer, string value, JsonSerializerOptions options)
            {
                writer.WriteStringValue(value ?? string.Empty);
            }
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies a GameObject with its whole tree; references inside the tree point at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original as GameObject, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
                }
            }
            copy.Awaken();
            return copy as T;
        }

        private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name; Unity adds "(Clone)" to a copied root.
            var copy = new GameObject(original.name, true, original.transform.GetType());
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            map[original] = copy;
            foreach (var component in original.components)
            {
                map[component] = component is Transform ? copy.transform : copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field not marked [NonSerialized] is copied, private and property
            // backing fields included, and list or array references are shared with the original;
            // Unity copies only serialized fields, giving the copy its own lists.
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    object value = field.GetValue(from);
                    Object mapped;
                    if (value is Object && map.TryGetValue((Object)value, out mapped))
                    {
                        value = mapped;
                    }
                    field.SetValue(to, value);
                }
            }
        }

        /// <summary>Destroys a GameObject and its tree at once (Unity waits for the end of the frame).</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject; Unity's Destroy also removes a single Component or an asset.
            var gameObject = (GameObject)obj;
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
            {
                behaviour.Destroyed();
            }
            gameObject.transform.SetParent(null);
            gameObject.activeSelf = false;
            gameObject.Unlist();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;

        public GameObject(string name, params Type[] components) : this(name, true, components)
        {
        }

        internal GameObject(string name, bool inScene, params Type[] types)
        {
            this.name = name;
            this.inScene = inScene;
            if (inScene)
            {
                scene.Add(this);
            }
            transform = (Transform)Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (var type in types)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Finds an active scene object by name.</summary>
        public static GameObject Find(string name)
        {
            // Matches the name only; Unity's Find also walks a '/'-separated path.
            return scene.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public void SetActive(bool value)
        {
            // Deactivating calls no OnDisable, and OnEnable runs once per behaviour; Unity calls
            // OnDisable on each deactivation and OnEnable on each activation.
            activeSelf = value;
            Awaken();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = Attach((Component)Activator.CreateInstance(type));
            var behaviour = component as MonoBehaviour;
            if (behaviour != null && activeInHierarchy)
            {
                behaviour.Awaken();
            }
            return component;
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeSelf)
            {
                return;
            }
            found.AddRange(components.OfType<T>());
            foreach (var child in transform.children)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // An object with no such method ignores the call silently; Unity logs an error by
            // default when SendMessage finds no receiver.
            foreach (var behaviour in GetComponents<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }

        /// <summary>Wakes the behaviours that have become active in the scene.</summary>
        internal void Awaken()
        {
            if (inScene && activeInHierarchy)
            {
                foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>())
                {
                    behaviour.Awaken();
                }
            }
        }

        internal void Unlist()
        {
            scene.Remove(this);
            foreach (var child in transform.children)
            {
                child.gameObject.Unlist();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// World position follows the parents' rotations (Unity's Z, X, Y order); world angles add up the
    /// parents' angles, and scale stays local.
    /// </summary>
    public class Transform : Component
    {
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        /// <summary>
        /// Parents' scale is ignored: under a parent scaled 2, a child at local (1,0,0) sits 1 unit
        /// away here, 2 in Unity.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + Rotate(parent.eulerAngles, localPosition, false); }
            set { localPosition = parent == null ? value : Rotate(parent.eulerAngles, value - parent.position, true); }
        }

        public Vector3 eulerAngles
        {
            // Summing angles agrees with Unity only when all turns share one axis; a parent at
            // (355,0,0) and child at (0,10,0) give (355,10,0), the two turns in the reverse order.
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a child by a '/'-separated path of names, inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (var name in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.gameObject.name == name);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public void SetParent(Transform newParent)
        {
            // The local position is kept, so the world position moves with the new parent; Unity's
            // SetParent keeps the world position by default.
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
                gameObject.Awaken();
            }
        }

        private static Vector3 Rotate(Vector3 angles, Vector3 v, bool inverse)
        {
            if (inverse)
            {
                return Turn(Turn(Turn(v, 1, -angles.y), 0, -angles.x), 2, -angles.z);
            }
            return Turn(Turn(Turn(v, 2, angles.z), 0, angles.x), 1, angles.y);
        }

        private static Vector3 Turn(Vector3 v, int axis, float degrees)
        {
            double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
            switch (axis)
            {
                case 0:
                    return new Vector3(v.x, (float)(c * v.y - s * v.z), (float)(s * v.y + c * v.z));
                case 1:
                    return new Vector3((float)(c * v.x + s * v.z), v.y, (float)(c * v.z - s * v.x));
                default:
                    return new Vector3((float)(c * v.x - s * v.y), (float)(s * v.x + c * v.y), v.z);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        /// <summary>The rectangle around the pivot, which sits in the middle.</summary>
        public Rect rect
        {
            // sizeDelta is always the full size here; in Unity it is the size only while the
            // anchors meet, and the pivot sets where rect starts.
            get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); }
        }
    }

    /// <summary>
    /// Awake and OnEnable run when the behaviour is first active in the scene, Start before its first
    /// Update, Update every frame it is active, OnDisable and OnDestroy when it is destroyed.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;

        internal void Awaken()
        {
            if (awoken || !gameObject.inScene)
            {
                return;
            }
            awoken = true;
            live.Add(this);
            Call("Awake");
            Call("OnEnable");
        }

        internal void Destroyed()
        {
            if (live.Remove(this))
            {
                Call("OnDisable");
                Call("OnDestroy");
            }
        }

        /// <summary>Calls a method by name, as Unity calls messages; an exception is logged, not thrown.</summary>
        internal void Call(string method, params object[] args)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var found = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (found != null)
                {
                    try
                    {
                        found.Invoke(this, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogException(e.InnerException);
                    }
                    return;
                }
            }
        }
    }

    public class AudioSource : MonoBehaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // Only a flag: no sound is made and isPlaying stays true until Stop, where Unity
            // clears it when the clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads the asset from the Resources folder of the player's data.</summary>
        public static T Load<T>(string path) where T : Object
        {
            return Assets.Load<T>(Path.Combine(Application.dataPath, "Resources", path));
        }
    }

    /// <summary>A bundle is a folder of the same name under StreamingAssets; its assets are its files.</summary>
    public class AssetBundle : Object
    {
        private string folder;

        public static AssetBundle LoadFromFile(string path)
        {
            return Directory.Exists(path) ? new AssetBundle { folder = path, name = Path.GetFileName(path) } : null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return Assets.Load<T>(Path.Combine(folder, name));
        }

        /// <summary>An atlas is a sub-folder; each file in it is a sprite of that name.</summary>
        public T[] LoadAssetWithSubAssets<T>(string name) where T : Object
        {
            string atlas = Path.Combine(folder, name);
            if (!Directory.Exists(atlas))
            {
                return new T[0];
            }
            return Directory.GetFiles(atlas).OrderBy(f => f).Select(Assets.FromFile<T>).ToArray();
        }
    }

    internal static class Assets
    {
        /// <summary>Loads the file at path, whatever its extension, as an asset of type T.</summary>
        internal static T Load<T>(string path) where T : Object
        {
            string folder = Path.GetDirectoryName(path);
            string name = Path.GetFileName(path);
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
            return file == null ? null : FromFile<T>(file);
        }

        /// <summary>The asset of type T that the file holds, named by the file.</summary>
        internal static T FromFile<T>(string file) where T : Object
        {
            string name = Path.GetFileNameWithoutExtension(file);
            if (typeof(T) == typeof(GameObject))
            {
                return PrefabReader.Read(file) as T;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                return new TextAsset { name = name, text = File.ReadAllText(file) } as T;
            }
            // Any other type, a Sprite or AudioClip for one, is an empty object named after the
            // file; the file's contents are not read.
            var asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = name;
            return asset;
        }
    }

    public class AndroidJavaObject
    {
        private readonly Type type;
        private readonly object instance;

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(instance, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(instance, methodName, args));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(null, methodName, args));
        }

        /// <summary>Java picks the method by name and arguments; here the count of arguments.</summary>
        private object Invoke(object target, string methodName, object[] args)
        {
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
            }
            return method.Invoke(target, args);
        }

        private static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            }
            return (T)value;
        }
    }

    /// <summary>The Java class is the C# class whose full name is the Java class name; JNI is there only on Android.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaClass(className), null)
        {
        }

        private static Type JavaClass(string className)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                throw new Exception("JNI is not available on " + Application.platform);
            }
            var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            if (type == null)
            {
                throw new Exception("java.lang.ClassNotFoundException: " + className);
            }
            return type;
        }
    }

    /// <summary>Not a Unity class: the host's handle on the engine.</summary>
    public static class EngineHost
    {
        /// <summary>True while a UnitySendMessage call waits for the next frame.</summary>
        public static bool MessagesPending
        {
            get { return UnityPlayer.queue.Count > 0; }
        }

        /// <summary>
        /// One frame: the clock moves on, Start runs for new behaviours, Update for every active one,
        /// then the UnitySendMessage calls queued before the frame reach their scene objects.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            foreach (var behaviour in MonoBehaviour.live.Where(b => !b.started && b.gameObject.activeInHierarchy).ToArray())
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in MonoBehaviour.live.ToArray())
            {
                if (MonoBehaviour.live.Contains(behaviour) && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            Input.keysDown.Clear();
            for (int i = UnityPlayer.queue.Count; i > 0; i--)
            {
                var message = UnityPlayer.queue.Dequeue();
                var target = GameObject.Find(message[0]);
                if (target != null)
                {
                    target.SendMessage(message[1], message[2]);
                }
            }
        }

        /// <summary>The key reads as pressed during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        /// <summary>Destroys the scene and starts the clock, the log and the quit events afresh.</summary>
        public static void Reset()
        {
            foreach (var root in GameObject.scene.Where(o => o.transform.parent == null).ToArray())
            {
                Object.Destroy(root);
            }
            UnityPlayer.queue.Clear();
            Input.keysDown.Clear();
            Time.time = 0;
            Time.realtimeSinceStartup = 0;
            Application.Reset();
        }
    }
}

namespace com.unity3d.player
{
    /// <summary>Stand-in for the Java side of Unity's Android player: a message waits for the next frame.</summary>
    public static class UnityPlayer
    {
        internal static readonly Queue<string[]> queue = new Queue<string[]>();

        public static void UnitySendMessage(string gameObject, string methodName, string message)
        {
            queue.Enqueue(new[] { gameObject, methodName, message });
        }
    }
}
