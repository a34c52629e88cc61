// A stand-in for the Unity engine, not Unity: headless, with only the members that the scripts call,
// and Engine, with which a host begins a scene and runs its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3
{
    public float x, y;
    public Vector3(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new(0, 0);
    public static Vector2 one => new(1, 1);
    public static Vector2 up => new(0, 1);
    public static Vector2 right => new(1, 0);
    /// <summary>
    /// A zero vector gives NaN components here, unlike Unity, which returns the zero vector when
    /// the length is too small to normalize.
    /// </summary>
    public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 v, float d) => new(v.x * d, v.y * d);
    public static Vector2 operator *(float d, Vector2 v) => v * d;
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public class Object
{
    // A live copy of the original's object, its components copied field by field.
    public static T Instantiate<T>(T original) where T : Component
    {
        var from = original.gameObject.components;
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.components.Clear();
        foreach (var c in from)
        {
            var k = (Component)c.MemberwiseClone();
            k.gameObject = copy;
            copy.components.Add(k);
        }
        return (T)copy.components[from.IndexOf(original)];
    }
}

public class GameObject
{
    public string name, tag;
    public readonly List<Component> components = new();
    // A prefab is not live: it is not in the scene.
    public GameObject(string name, bool live = true)
    {
        this.name = name;
        AddComponent<Transform>();
        if (live) Engine.scene.Add(this);
    }
    public Transform transform => (Transform)components[0];
    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => Engine.scene.Find(g => g.name == name);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position, localScale = new(1, 1);
    public void Translate(Vector3 v) { position.x += v.x; position.y += v.y; }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
}

// A box trigger, the size of its localScale.
public class Collider2D : Component { }

public class SerializeField : Attribute { }

public class WaitForSeconds(float seconds)
{
    public readonly float seconds = seconds;
}

public static class Time
{
    /// <summary>
    /// Fixed at a sixtieth of a second in this stub, unlike Unity, where it is the measured time of
    /// the last frame.
    /// </summary>
    public static float deltaTime => 1 / 60f;
}

public static class Screen
{
    public static bool fullScreen;
    public static int width = 1600, height = 900;
}

// Orthographic, centred on the origin, 5 units from the centre to the top edge.
public class Camera
{
    public static Camera main { get; } = new();
    public Vector3 ScreenToWorldPoint(Vector3 p) =>
        new((p.x / Screen.width - .5f) * 10f * Screen.width / Screen.height, (p.y / Screen.height - .5f) * 10f);
}

// The host sets what the input device would give.
public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    /// <summary>
    /// An axis the host has not set gives 0 in this stub, unlike Unity, which throws an
    /// ArgumentException for an axis that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Random
{
    static readonly System.Random source = new();
    public static int Range(int min, int max) => source.Next(min, max);
}

public static class Engine
{
    internal static readonly List<GameObject> scene = new();
    static readonly HashSet<MonoBehaviour> started = new();
    static readonly List<(IEnumerator routine, double wake)> routines = new();
    static readonly HashSet<(Collider2D, Collider2D)> contacts = new();
    static double time;

    public static void NewScene()
    {
        scene.Clear(); started.Clear(); routines.Clear(); contacts.Clear(); Input.axes.Clear();
        time = 0;
        Screen.fullScreen = false;
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    public static void Frame(int count = 1)
    {
        for (; count > 0; count--)
        {
            for (List<MonoBehaviour> fresh; (fresh = All<MonoBehaviour>().FindAll(started.Add)).Count > 0;)
                fresh.ForEach(s => Call(s, "Start"));
            All<MonoBehaviour>().ForEach(s => Call(s, "Update"));
            foreach (var r in routines.ToList())
                if (time >= r.wake && routines.Remove(r)) Resume(r.routine);
            // Triggers are checked after Update and the coroutines here, whereas Unity calls
            // OnTriggerEnter2D in its physics step, which comes before Update.
            var colliders = All<Collider2D>();
            foreach (var a in colliders)
                foreach (var b in colliders)
                    if (a == b || !Overlap(a.transform, b.transform)) contacts.Remove((a, b));
                    else if (contacts.Add((a, b)))
                        a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => Call(s, "OnTriggerEnter2D", b));
            time += Time.deltaTime;
        }
    }

    static List<T> All<T>() => scene.SelectMany(g => g.components.OfType<T>()).ToList();

    static void Call(Component c, string method, params object[] args) =>
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

    static bool Overlap(Transform a, Transform b) =>
        Math.Abs(a.position.x - b.position.x) * 2 < Math.Abs(a.localScale.x) + Math.Abs(b.localScale.x) &&
        Math.Abs(a.position.y - b.position.y) * 2 < Math.Abs(a.localScale.y) + Math.Abs(b.localScale.y);
}
