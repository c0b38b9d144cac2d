// Stand-in for the Unity engine, which can't run here: only the members that the scripts, the host
// and the tests call, with Unity's frame loop and a plain 2D physics step.
using System.Reflection;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Rect(float x, float y, float width, float height)
{
    public float x = x, y = y, width = width, height = height;
    public bool Overlaps(Rect other) => x < other.x + other.width && other.x < x + width && y < other.y + other.height && other.y < y + height;
}

public enum KeyCode { Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow }

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

// min above max is allowed: the value lies between the two
public static class Random
{
    public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    public static int Range(int min, int max) => min + (int)(System.Random.Shared.NextDouble() * (max - min));
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 here, unlike Unity, where deltaTime is the time the last frame took.
    /// </summary>
    public const float deltaTime = 0.02f;
}

public static class Input
{
    static KeyCode[] before = [];
    // set by the host: the keys held from the next frame on, pressed anew in that frame
    public static KeyCode[] held { get; set { field = value; before = []; } } = [];
    internal static void NextFrame() => before = held;
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => GetKey(key) && !before.Contains(key);
    /// <summary>
    /// The axis name is ignored and the value jumps straight between -1, 0 and 1, unlike Unity,
    /// which reads the configured axis and smooths it over frames.
    /// </summary>
    public static float GetAxis(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
}

public class Object
{
    public string name;
    /// <summary>
    /// Removal is immediate and a component passed in is left in place, unlike Unity, which also
    /// destroys components and delays destruction until after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj) => GameObject.all.Remove(obj as GameObject);
}

public class GameObject : Object
{
    internal static readonly List<GameObject> all = [];
    internal bool started;
    readonly List<Component> components = [];
    public string tag = "Untagged";
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }

    public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name);

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // to each script of an object still in the scene, found by name as Unity finds it
    public void SendMessage(string methodName, object value = null)
    {
        if (all.Contains(this))
            foreach (var script in components.OfType<MonoBehaviour>())
                script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(script, value == null ? null : [value]);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new(1, 1, 1);
}

public class MonoBehaviour : Component { }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float mass = 1, gravityScale = 1;
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 offset, size = new(1, 1);

    internal Rect box
    {
        get
        {
            Vector3 p = transform.position, s = transform.localScale;
            float w = size.x * Math.Abs(s.x), h = size.y * Math.Abs(s.y);
            return new(p.x + offset.x * s.x - w / 2, p.y + offset.y * s.y - h / 2, w, h);
        }
    }
}

public static class Physics2D
{
    static HashSet<(Collider2D, Collider2D)> touching = [];

    // gravity, landing on solid boxes, trigger messages
    internal static void Simulate(List<GameObject> scene)
    {
        var boxes = scene.Select(g => g.GetComponent<BoxCollider2D>()).Where(b => b != null).ToList();
        foreach (var body in scene.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null))
        {
            var v = body.velocity;
            v.y -= 9.81f * body.gravityScale * Time.deltaTime;
            body.transform.position += new Vector3(v.x * Time.deltaTime, v.y * Time.deltaTime, 0);
            var box = body.GetComponent<BoxCollider2D>().box;
            var solid = boxes.FirstOrDefault(b => !b.isTrigger && b.GetComponent<Rigidbody2D>() == null && b.box.Overlaps(box))?.box;
            if (solid is Rect top && v.y <= 0)
            {
                body.transform.position += new Vector3(0, top.y + top.height - box.y, 0);
                v.y = 0;
            }
            body.velocity = v;
        }

        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
                if ((boxes[i].isTrigger || boxes[j].isTrigger) && boxes[i].box.Overlaps(boxes[j].box))
                    now.Add((boxes[i], boxes[j]));
        foreach (var pair in now)
            Send(touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair);
        foreach (var pair in touching.Except(now))
            Send("OnTriggerExit2D", pair);
        touching = now;
    }

    static void Send(string message, (Collider2D a, Collider2D b) pair)
    {
        pair.a.gameObject.SendMessage(message, pair.b);
        pair.b.gameObject.SendMessage(message, pair.a);
    }
}

public class Animator : Component
{
    readonly Dictionary<string, object> parameters = [];
    public void SetFloat(string name, float value) => parameters[name] = value;
    public void SetInteger(string name, int value) => parameters[name] = value;
    public void SetBool(string name, bool value) => parameters[name] = value;
    public float GetFloat(string name) => Get<float>(name);
    public int GetInteger(string name) => Get<int>(name);
    public bool GetBool(string name) => Get<bool>(name);
    T Get<T>(string name) => parameters.TryGetValue(name, out var value) ? (T)value : default;
}

public class AudioClip : Object { }

// the speaker: prints the clip's name
public class AudioSource : Component
{
    public AudioClip clip;
    public void Play() => Console.WriteLine("[audio] " + clip.name);
}

public class Font : Object { }

public static class Resources
{
    // the file under Assets/Resources in the output, null where there is none
    public static Object Load(string path)
    {
        var folder = new DirectoryInfo(Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", Path.GetDirectoryName(path)));
        var file = folder.Exists ? folder.GetFiles(Path.GetFileName(path) + ".*").FirstOrDefault() : null;
        return file == null ? null : new Font { name = Path.GetFileNameWithoutExtension(file.Name) };
    }
}

public class GUIStyle
{
    public int fontSize;
}

public class GUISkin
{
    public Font font;
    public GUIStyle box = new();
}

public static class GUI
{
    public static GUISkin skin = new();
    // the texts of the boxes drawn in the last frame
    public static readonly List<string> boxes = [];
    public static void Box(Rect position, string text) => boxes.Add(text);
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Only raises quitting and the program goes on, unlike Unity, where Quit shuts the player
    /// down.
    /// </summary>
    public static void Quit() => quitting?.Invoke();

    // one frame as Unity runs it, over the objects in the scene when it begins
    public static void RunFrame()
    {
        var scene = GameObject.all.ToList();
        foreach (var g in scene.Where(g => !g.started))
        {
            g.started = true;
            g.SendMessage("Start");
        }
        scene.ForEach(g => g.SendMessage("FixedUpdate"));
        Physics2D.Simulate(scene);
        scene.ForEach(g => g.SendMessage("Update"));
        GUI.boxes.Clear();
        scene.ForEach(g => g.SendMessage("OnGUI"));
        Input.NextFrame();
    }
}
