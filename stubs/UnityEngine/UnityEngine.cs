// A plain stand-in for the Unity engine: what the game's scripts call, and Engine.Frame, which runs
// a frame. The ground is the plane y = 0; every collider is a sphere around its object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 up => new(0, 1, 0);
    /// <summary>
    /// Normalizing a zero vector gives NaN components here, whereas Unity's normalized returns the
    /// zero vector.
    /// </summary>
    public Vector3 normalized => N.Vector3.Normalize(this);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
}

public struct Quaternion
{
    N.Quaternion q;
    Quaternion(N.Quaternion q) => this.q = q;
    const float Rad = MathF.PI / 180;
    public static Quaternion identity => new(N.Quaternion.Identity);
    public static Quaternion Euler(float x, float y, float z) => new(N.Quaternion.CreateFromYawPitchRoll(y * Rad, x * Rad, z * Rad));
    public static Quaternion Inverse(Quaternion rotation) => new(N.Quaternion.Inverse(rotation.q));
    public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
    {
        N.Vector3 f = N.Vector3.Normalize(forward), r = N.Vector3.Normalize(N.Vector3.Cross(upwards, f)), u = N.Vector3.Cross(f, r);
        return new(N.Quaternion.CreateFromRotationMatrix(new(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
    }
    public static Quaternion operator *(Quaternion a, Quaternion b) => new(a.q * b.q);
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Sqrt(float f) => MathF.Sqrt(f);
}

public static class Time
{
    public static int frameCount;
    /// <summary>
    /// Every frame lasts a fixed 0.02 s, unlike Unity, where deltaTime is the measured length of
    /// the last frame; Time.time is therefore frameCount times 0.02.
    /// </summary>
    public static float deltaTime => 0.02f;
    public static float time => frameCount * deltaTime;
}

public class SerializeField : Attribute { }
public struct LayerMask { }
public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public enum CursorLockMode { None, Locked }
public static class Cursor
{
    public static CursorLockMode lockState;
}

public static class Application
{
    public static bool quit;
    public static void Quit() => quit = true;
}

public static class Input
{
    public static readonly Dictionary<string, float> axes = new();
    public static readonly HashSet<string> down = new();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    public static bool GetMouseButtonDown(int button) => down.Contains("Mouse" + button);
}

public static class Physics
{
    /// <summary>
    /// Ignores the layer mask and all colliders and reports a hit whenever the point is at most
    /// radius above the plane y = 0; Unity tests the sphere against colliders.
    /// </summary>
    public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) => position.y <= radius;
}

public class Object
{
    public string name;
    public static void Destroy(GameObject obj, float t = 0f) => Engine.doomed.Add((obj, Time.time + t));
    /// <summary>
    /// Makes a new empty object with only the name and pose, unlike Unity, which copies the
    /// original's components and children.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        => new(original.name + "(Clone)") { transform = { position = position, rotation = rotation } };
}

public class GameObject : Object
{
    public static readonly List<GameObject> all = new();
    internal readonly List<Component> components = new();
    public string tag = "Untagged";
    public Transform transform { get; }
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        all.Add(this);
    }
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => all.Find(o => o.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }
    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }
    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}

public class MonoBehaviour : Component
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
    internal void Send(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Collider : Component
{
    public bool isTrigger;
    public float radius = 0.5f;
}

public class CharacterController : Collider
{
    /// <summary>
    /// Moves without checking other colliders; only the ground plane stops it, whereas Unity's
    /// CharacterController is blocked by colliders in its way.
    /// </summary>
    public void Move(Vector3 motion)
    {
        var p = transform.position + motion;
        transform.position = new(p.x, Math.Max(p.y, 0), p.z);
    }
}

public class Animator : Component
{
    public string state;
    public void Play(string stateName) => state = stateName;
}

public class AudioSource : Component
{
    public bool isPlaying;
    float started;
    public float time => isPlaying ? Time.time - started : 0;
    public void Play() => (isPlaying, started) = (true, Time.time);
    public void Stop() => isPlaying = false;
}

public class Canvas : Component
{
    public bool enabled = true;
}

public static class Engine
{
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();
    internal static readonly List<(GameObject obj, float at)> doomed = new();
    static HashSet<(Collider, Collider)> contacts = new();

    public static void Frame()
    {
        if (SceneManagement.SceneManager.next is string scene)
        {
            SceneManagement.SceneManager.next = null;
            GameObject.all.Clear();
            SceneManagement.SceneManager.build(scene);
        }
        var scripts = All<MonoBehaviour>();
        foreach (var script in scripts.Where(s => !s.started))
        {
            script.started = true;
            script.Send("Start");
        }
        scripts.ForEach(s => s.Send("Update"));
        var due = routines.FindAll(r => r.at <= Time.time);
        routines.RemoveAll(due.Contains);
        due.FindAll(r => Alive(r.owner)).ForEach(r => Run(r.owner, r.routine));
        Touch();
        GameObject.all.RemoveAll(o => doomed.Any(d => d.at <= Time.time && Under(o.transform, d.obj.transform)));
        doomed.RemoveAll(d => d.at <= Time.time);
        Input.axes.Clear();
        Input.down.Clear();
        Time.frameCount++;
    }

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }

    static List<T> All<T>() => GameObject.all.SelectMany(o => o.components).OfType<T>().ToList();

    static bool Alive(Component c) => GameObject.all.Contains(c.gameObject);

    static bool Under(Transform t, Transform root) => t != null && (t == root || Under(t.parent, root));

    static void Touch()
    {
        var colliders = All<Collider>();
        var now = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Select(b => (a, b))).Where(c => (c.a.isTrigger || c.b.isTrigger)
            && N.Vector3.Distance(c.a.transform.position, c.b.transform.position) < c.a.radius + c.b.radius).ToHashSet();
        var left = contacts.Except(now).Where(c => Alive(c.Item1) && Alive(c.Item2)).ToList();
        var entered = now.Except(contacts).ToList();
        contacts = now;
        entered.ForEach(c => Tell(c, "OnTriggerEnter"));
        left.ForEach(c => Tell(c, "OnTriggerExit"));
    }

    static void Tell((Collider a, Collider b) c, string message)
    {
        foreach (var (self, other) in new[] { c, (c.b, c.a) })
        {
            self.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(s => s.Send(message, other));
        }
    }
}
