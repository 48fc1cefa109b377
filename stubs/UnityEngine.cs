// Stand-in for the Unity engine: what the game's scripts call, and hooks for the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 up => new(0, 1, 0);
    public static Vector3 down => new(0, -1, 0);
    public static Vector3 left => new(-1, 0, 0);
    public static Vector3 forward => new(0, 0, 1);
    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Random
{
    static readonly System.Random source = new();
    /// <summary>
    /// max is never returned here, since NextDouble stays below 1, whereas Unity's float Range can
    /// return max.
    /// </summary>
    public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static bool hasQuit;
    public static void Quit() => hasQuit = true;
}

public static class Time
{
    public static float time, deltaTime, timeScale = 1;
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public enum KeyCode { Space, Escape, R, Q, Mouse0 }

public static class Input
{
    public static HashSet<KeyCode> held = new(), last = new();
    public static Dictionary<string, float> axes = new();

    /// <summary>
    /// An axis never set reads 0 here, where Unity throws for an axis not set up in its input
    /// settings.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
    public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
}

public class Object
{
    public string name;

    public static void Destroy(GameObject obj) => obj.destroyed = true;

    public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

    /// <summary>
    /// The rotation argument is ignored: the copy's transform is a field-by-field copy, so it keeps
    /// the original's angles and parent. Unity applies the given rotation and puts the copy at the
    /// root.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.components.Clear();
        foreach (var component in original.components)
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            if (clone is MonoBehaviour behaviour) behaviour.started = false;
            copy.components.Add(clone);
        }
        copy.transform.position = position;
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    internal bool destroyed;
    public Transform transform => (Transform)components[0];
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject[] FindGameObjectsWithTag(string t) => Engine.objects.Where(g => g.activeSelf && g.tag == t).ToArray();
    public static GameObject FindGameObjectWithTag(string t) => FindGameObjectsWithTag(t).FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string t) => gameObject.tag == t;
}

// Rotation is kept as Euler angles (pitch x, yaw y); directions ignore roll.
public class Transform : Component
{
    const float Degrees = 180 / MathF.PI;
    public Transform parent;
    Vector3 local, angles;

    public Vector3 position
    {
        // The parent adds only its position here; its rotation doesn't turn the child's offset as
        // it does in Unity.
        get => parent == null ? local : parent.position + local;
        set => local = parent == null ? value : value - parent.position;
    }

    public Vector3 eulerAngles
    {
        // These are only this transform's own angles, while Unity's eulerAngles include the
        // parents' rotation.
        get => angles;
        set => angles = new(Wrap(value.x), Wrap(value.y), Wrap(value.z));
    }

    public Vector3 forward
    {
        get => Direction(Vector3.forward);
        set => eulerAngles = new(-MathF.Asin(value.y) * Degrees, MathF.Atan2(value.x, value.z) * Degrees, 0);
    }

    /// <summary>
    /// Rotate adds Euler angles here, whereas Unity turns the rotation about local axes, which
    /// differs once turns combine.
    /// </summary>
    public void Rotate(Vector3 eulers) => eulerAngles = angles + eulers;
    public void Translate(Vector3 translation) => position = position + Direction(translation);

    Vector3 Direction(Vector3 v)
    {
        float pitch = angles.x / Degrees, yaw = angles.y / Degrees;
        float y = v.y * MathF.Cos(pitch) - v.z * MathF.Sin(pitch), z = v.y * MathF.Sin(pitch) + v.z * MathF.Cos(pitch);
        return new(v.x * MathF.Cos(yaw) + z * MathF.Sin(yaw), y, z * MathF.Cos(yaw) - v.x * MathF.Sin(yaw));
    }

    static float Wrap(float a) => (a % 360 + 360) % 360;
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) Engine.routines.Add((this, routine));
    }
}

public class WaitForSeconds
{
    public readonly float until;
    public WaitForSeconds(float seconds) => until = Time.time + seconds;
}

public class Camera : Component
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
}

public class AudioClip : Object
{
    public float length;
}

public class AudioSource : Component
{
    float until;
    public bool isPlaying => Time.time < until;

    public void PlayOneShot(AudioClip clip)
    {
        Console.WriteLine("[sound " + clip.name + "]");
        until = Time.time + clip.length;
    }
}

/// <summary>
/// Every collider here is an axis-aligned box of this size centred on the position, never turned
/// with its transform as a Unity BoxCollider is.
/// </summary>
public class Collider : Component
{
    public Vector3 size;
}

public struct RaycastHit
{
    public Collider collider;
    public float distance;
    public Transform transform => collider.transform;
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
    {
        hit = default;
        foreach (var box in Engine.Live<Collider>())
        {
            Vector3 low = box.transform.position - box.size * 0.5f, high = low + box.size;
            float enter = float.NegativeInfinity, exit = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                float a = (low[i] - origin[i]) / direction[i], b = (high[i] - origin[i]) / direction[i];
                enter = MathF.Max(enter, MathF.Min(a, b));
                exit = MathF.Min(exit, MathF.Max(a, b));
            }
            if (enter >= 0 && enter <= exit && (hit.collider == null || enter < hit.distance)) hit = new() { collider = box, distance = enter };
        }
        return hit.collider != null;
    }
}

public enum ForceMode { Impulse }

public class Rigidbody : Component
{
    public Vector3 velocity;

    public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;

    internal void Step()
    {
        float dt = Time.deltaTime, half = GetComponent<Collider>().size.y / 2;
        velocity.y -= 9.81f * dt;
        Vector3 move = velocity * dt;
        if (move.y <= 0 && Physics.Raycast(transform.position, Vector3.down, out RaycastHit ground, half - move.y))
        {
            move.y = half - ground.distance;
            velocity.y = 0;
        }
        transform.position = transform.position + move;
    }
}

public static class Engine
{
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<(MonoBehaviour owner, IEnumerator body)> routines = new();

    public static IEnumerable<T> Live<T>() => objects.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

    public static void Load(int buildIndex)
    {
        objects.Clear();
        routines.Clear();
        SceneManager.pending = -1;
        SceneManager.active = buildIndex;
        SceneManager.scenes[buildIndex].build();
        Send("Start");
    }

    public static void Frame()
    {
        // Each frame is a fixed 0.02 s of scaled time, so 50 frames make a second, where Unity
        // uses the real frame time.
        Time.deltaTime = 0.02f * Time.timeScale;
        Time.time += Time.deltaTime;
        Send("Start");
        if (Time.timeScale > 0)
        {
            Send("FixedUpdate");
            foreach (var body in Live<Rigidbody>()) body.Step();
        }
        Send("Update");
        foreach (var routine in routines.ToList())
        {
            if (routine.body.Current is WaitForSeconds wait && Time.time < wait.until) continue;
            if (!routine.body.MoveNext()) routines.Remove(routine);
        }
        objects.RemoveAll(g => g.destroyed);
        routines.RemoveAll(r => r.owner.gameObject.destroyed);
        if (SceneManager.pending >= 0) Load(SceneManager.pending);
    }

    // Start goes once to each behaviour not yet started, other messages to started ones.
    static void Send(string message)
    {
        foreach (var behaviour in Live<MonoBehaviour>())
        {
            if (behaviour.started == (message == "Start") || !behaviour.gameObject.activeSelf) continue;
            behaviour.started = true;
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
