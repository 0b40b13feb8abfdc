// Stands in for the Unity engine: objects, components, the frame loop, time, input and the other
// engine services that the game's scripts call. Positions are 2D: a child's position adds to its
// parent's, and only the z rotation is kept.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine;

// What the host drives: the scenes, the frames and a fresh world.
public static class Engine
{
    internal const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<GameObject> destroyQueue = new();
    internal static bool loadingAsset;
    internal static int activeScene = -1, nextScene = -1;
    internal static readonly List<(string name, Action build)> scenes = new();
    static readonly Dictionary<(Type, string), MethodInfo> methods = new();

    public static void AddScene(string name, Action build) => scenes.Add((name, build));

    public static void Reset()
    {
        objects.ForEach(Kill);
        objects.Clear();
        scenes.Clear();
        activeScene = nextScene = -1;
        Time.timeScale = 1;
    }

    // Start, FixedUpdate and physics while time runs, Update; at the end destroys, then a load.
    public static void Frame()
    {
        Each("Start", true);
        if (Time.timeScale > 0)
        {
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it as many
            // times as the elapsed time needs.
            Each("FixedUpdate");
            Physics2D.Step();
        }
        Each("Update");
        foreach (GameObject g in destroyQueue)
        {
            g.Tree().ToList().ForEach(Kill);
            g.transform.SetParent(null);
        }
        destroyQueue.Clear();
        if (nextScene >= 0)
        {
            objects.Where(g => g.transform.parent == null && !g.kept).SelectMany(g => g.Tree()).ToList().ForEach(Kill);
            activeScene = nextScene;
            nextScene = -1;
            scenes[activeScene].build();
        }
        objects.RemoveAll(g => g.destroyed);
        Input.down.Clear();
    }

    static void Each(string method, bool starting = false)
    {
        for (int i = 0; i < objects.Count; i++)
            if (!objects[i].destroyed && objects[i].activeInHierarchy)
                foreach (MonoBehaviour b in objects[i].components.OfType<MonoBehaviour>().ToArray())
                    if (!b.destroyed && b.started != starting)
                    {
                        b.started = true;
                        Send(b, method);
                    }
    }

    static void Kill(GameObject g)
    {
        g.destroyed = true;
        g.components.ForEach(c => c.destroyed = true);
    }

    // Calls a message method by name, private ones too, as Unity does.
    internal static void Send(Component c, string method, params object[] args)
    {
        Type type = c.GetType();
        if (!methods.TryGetValue((type, method), out MethodInfo m))
            methods[(type, method)] = m = type.GetMethod(method, Members);
        try { m?.Invoke(c, args); }
        catch (TargetInvocationException e) { ExceptionDispatchInfo.Throw(e.InnerException); }
    }

    internal static void SendToAll(GameObject g, string method, params object[] args)
    {
        foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            Send(b, method, args);
    }

    // Copies the tree and its components' public and [SerializeField] fields, then Awake.
    internal static GameObject Clone(GameObject original, Transform parent)
    {
        var map = new Dictionary<Object, Object>();
        GameObject copy = Copy(original, parent, map);
        foreach (var pair in map.Where(p => p.Key is Component))
            for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly).Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                {
                    object value = f.GetValue(pair.Key);
                    f.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                }
        foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>())
            Send(b, "Awake");
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
    {
        var copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag, layer = original.layer };
        copy.SetActive(original.activeSelf);
        map[original] = copy;
        for (int i = 0; i < original.components.Count; i++)
            map[original.components[i]] = i == 0 ? copy.transform : copy.Add(original.components[i].GetType());
        copy.transform.SetParent(parent);
        foreach (Transform child in original.transform.children)
            Copy(child.gameObject, copy.transform, map);
        return copy;
    }
}

#pragma warning disable CS0660, CS0661
public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    // A destroyed object equals null.
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => o != null;

    /// <summary>
    /// Only a GameObject can be cloned here; Unity also clones from a component and returns the
    /// copy's component.
    /// </summary>
    public static T Instantiate<T>(T original, Transform parent = null) where T : Object => Engine.Clone(original as GameObject, parent) as T;
    /// <summary>
    /// Only a GameObject can be destroyed here, whereas Unity can also remove a single component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.destroyQueue.Add((GameObject)obj);
    public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).transform.Root.gameObject.kept = true;
    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
}

public sealed class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    internal readonly List<Component> components = new();
    internal bool kept;

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        Add(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        if (!Engine.loadingAsset)
            Engine.objects.Add(this);
        foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            AddComponent(t);
    }

    public Transform transform => (Transform)components[0];
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    // Deactivating stops the bodies below it.
    public void SetActive(bool value)
    {
        activeSelf = value;
        if (!value)
            foreach (Rigidbody2D body in GetComponentsInChildren<Rigidbody2D>(true))
                body.velocity = Vector2.zero;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
        Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        Component c = Add(type);
        if (!Engine.loadingAsset && c is MonoBehaviour)
            Engine.Send(c, "Awake");
        return c;
    }

    internal Component Add(Type type)
    {
        var c = (Component)Activator.CreateInstance(type, true);
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
}

public class MonoBehaviour : Component
{
    internal bool started;
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Vector3 localScale = Vector3.one;
    public Vector3 eulerAngles;
    internal readonly List<Transform> children = new();

    public Transform parent { get; private set; }
    public Vector3 position
    {
        // This adds only the parent's position; Unity also applies the parents' rotation and
        // scale.
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
    public int childCount => children.Count;
    internal Transform Root => parent == null ? this : parent.Root;

    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// This adds straight to localPosition, unlike Unity, which moves along the object's own
    /// rotated axes.
    /// </summary>
    public void Translate(Vector3 translation) => localPosition += translation;
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;

    public Transform Find(string path)
    {
        Transform t = this;
        foreach (string part in path.Split('/'))
            t = t?.children.FirstOrDefault(c => c.name == part);
        return t;
    }

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        newParent?.children.Add(this);
    }
}

// The canvas is screen space: a position is a screen point.
public class RectTransform : Transform
{
    public Vector2 sizeDelta;
    /// <summary>
    /// This is the same as localPosition here; in Unity it is measured from the anchor reference
    /// point.
    /// </summary>
    public Vector2 anchoredPosition { get => localPosition; set => localPosition = value; }
}

public class Camera : Component { }

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class SerializeField : Attribute { }

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// A fixed 0.02 seconds scaled by timeScale, whereas Unity measures the real time of the last
    /// frame.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
    public static float fixedDeltaTime => 0.02f;
}

public enum KeyCode { W }

public static class Input
{
    internal static readonly HashSet<KeyCode> down = new();

    // The host's hands: the key is down during the next frame.
    public static void Press(KeyCode key) => down.Add(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public struct Color
{
    public float r, g, b, a;
    public static Color red => new() { r = 1, a = 1 };
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// Draws nothing, whereas Unity draws the line in the Scene view.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static float Min(float a, float b) => Math.Min(a, b);
}

public static class Random
{
    static readonly System.Random random = new();
    /// <summary>
    /// max is never returned here, unlike Unity's float Range, which can return max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Only raises quitting, whereas Unity also ends the player.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
    /// <summary>
    /// Prints the link, whereas Unity opens it.
    /// </summary>
    public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
        ?? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "/AloeJuice";
}

public static class Screen
{
    public static int width = 1920, height = 1080;
    public static bool fullScreen = true;

    public static void SetResolution(int w, int h, bool full) => (width, height, fullScreen) = (w, h, full);
}

// A trigger tied to a clip event calls that method on the object, as the clip would.
public class Animator : Component
{
    public Dictionary<string, string> clipEvents = new();
    readonly Dictionary<string, bool> values = new();

    public bool GetBool(string name) => values.TryGetValue(name, out bool v) && v;
    public void SetBool(string name, bool value) => values[name] = value;

    public void SetTrigger(string name)
    {
        values[name] = true;
        // The event method runs at once, whereas Unity calls it when the clip reaches the event.
        if (clipEvents.TryGetValue(name, out string method))
            Engine.SendToAll(gameObject, method);
    }
}

public class AudioClip : Object { }

// The speakers: Play prints the clip and its volume. A blank clip ends at once unless it loops.
public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    public float volume = 1;
    public bool isPlaying { get; private set; }

    public void Play()
    {
        // No sound is made, and a clip that does not loop stops at once, whereas Unity plays it
        // for its length.
        isPlaying = loop;
        Console.WriteLine($"play {clip.name} volume {volume}");
    }
}
