/*
 * A stand-in for the Unity engine, which can't be had outside Unity.
 * It holds only what the scripts call, and the host's side that plays a scene (Scene).
 * No gravity, floor, walls, bounce or rendering: bodies move by their velocity and touch within 1 unit.
 */

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Only null counts as false here, unlike Unity, where a destroyed object does too.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;

    /*
     * Makes a new object with the prefab's tag and copies of its components, as a child of parent
     */
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = new() { tag = original.tag };
        foreach (Component component in original.components.Skip(1))
        {
            copy.Add((Component)component.MemberwiseClone());
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.transform.parent = parent;
        // A null parent throws here, unlike Unity, which then puts the copy at the scene root.
        parent.children.Add(copy.transform);
        return copy;
    }
}

public class GameObject : Object
{
    /// <summary>
    /// Any string is taken as a tag here, unlike Unity, which throws for a tag the project does not
    /// define.
    /// </summary>
    public string tag;
    public readonly List<Component> components = new();
    public Transform transform => (Transform)components[0];

    public GameObject()
    {
        Add(new Transform());
    }

    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

    internal Component Add(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
    internal readonly List<Transform> children = new();

    /*
     * Where the rotation faces: a positive x tilts it down, y turns it from +z towards +x
     */
    public Vector3 forward
    {
        get
        {
            float pitch = rotation.eulerAngles.x * MathF.PI / 180, yaw = rotation.eulerAngles.y * MathF.PI / 180;
            return new(MathF.Cos(pitch) * MathF.Sin(yaw), -MathF.Sin(pitch), MathF.Cos(pitch) * MathF.Cos(yaw));
        }
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool isKinematic;
}

public class MeshRenderer : Component
{
    public Material material;
}

public class Material : Object
{
}

public class Camera : Component
{
    public static Camera main => Scene.All<Camera>().FirstOrDefault(camera => camera.tag == "MainCamera");
}

public class Collision
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public struct Vector2
{
    public float x, y;
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        (this.x, this.y, this.z) = (x, y, z);
    }

    public static Vector3 zero => default;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
}

/*
 * Keeps the Euler angles it was made from: the scripts only set rotations and read where they face
 */
public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion identity => default;
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public static class Mathf
{
    public static float Repeat(float t, float length) => t - MathF.Floor(t / length) * length;
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Random
{
    private static readonly System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    public static float deltaTime;
}

/*
 * Set by the host each frame
 */
public static class Input
{
    public static readonly HashSet<KeyCode> keys = new();
    public static readonly Dictionary<string, float> axes = new();

    /// <summary>
    /// An axis never set gives 0 here, unlike Unity, which throws for an axis name it does not
    /// know.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKey(KeyCode key) => keys.Contains(key);
}

public enum KeyCode
{
    Space, LeftShift, S, W
}

public static class Cursor
{
    public static CursorLockMode lockState;
}

public enum CursorLockMode
{
    None, Locked
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

/*
 * The host's side: the objects it loaded, with their children, played a frame at a time
 */
public static class Scene
{
    public static readonly List<GameObject> roots = new();
    private static readonly HashSet<(Rigidbody, Rigidbody)> touching = new();

    public static void Clear()
    {
        roots.Clear();
        touching.Clear();
        Cursor.lockState = CursorLockMode.None;
    }

    public static List<T> All<T>() => roots.SelectMany(root => root.transform.GetComponentsInChildren<T>()).ToList();

    /*
     * One frame: Start for each new MonoBehaviour, then Update for each, then the bodies move
     * and those that came within 1 unit of each other get OnCollisionEnter, naming the other
     */
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        List<MonoBehaviour> behaviours = All<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
        {
            behaviour.started = true;
            Send(behaviour, "Start");
        }
        behaviours.ForEach(behaviour => Send(behaviour, "Update"));

        List<Rigidbody> bodies = All<Rigidbody>();
        foreach (Rigidbody body in bodies.Where(body => !body.isKinematic))
        {
            body.transform.position += body.velocity * deltaTime;
        }
        for (int i = 0; i < bodies.Count; i++)
        {
            for (int j = i + 1; j < bodies.Count; j++)
            {
                Vector3 gap = bodies[i].transform.position - bodies[j].transform.position;
                if (gap.x * gap.x + gap.y * gap.y + gap.z * gap.z >= 1)
                {
                    touching.Remove((bodies[i], bodies[j]));
                }
                else if (touching.Add((bodies[i], bodies[j])))
                {
                    Collide(bodies[i].gameObject, bodies[j].gameObject);
                    Collide(bodies[j].gameObject, bodies[i].gameObject);
                }
            }
        }
    }

    private static void Collide(GameObject self, GameObject other)
    {
        self.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => Send(behaviour, "OnCollisionEnter", new Collision { gameObject = other }));
    }

    /*
     * By name, private ones included, as Unity does
     */
    private static void Send(MonoBehaviour behaviour, string method, params object[] arguments)
    {
        MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        found?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }
}
