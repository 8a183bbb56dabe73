// A plain stand-in for the Unity engine: what the scripts call, and Engine for the example.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public static class Engine
{
    public static readonly List<GameObject> objects = new();
    internal static readonly List<(MonoBehaviour owner, IEnumerator body)> routines = new();

    public static void NewScene()
    {
        objects.Clear();
        routines.Clear();
        Time.timeScale = 1;
    }

    public static void RunFrame(float seconds)
    {
        Time.unscaledDeltaTime = seconds;
        Time.time += seconds * Time.timeScale;
        foreach (var o in objects.ToArray())
        {
            o.SendMessage("Update");
        }
        foreach (var r in routines.ToArray())
        {
            bool waiting = r.body.Current is WaitForSeconds wait && Time.time < wait.end;
            if (routines.Contains(r) && !waiting && !r.body.MoveNext())
            {
                routines.Remove(r);
            }
        }
    }
}

public static class Time
{
    public static float time, timeScale = 1, unscaledDeltaTime;
}

public class WaitForSeconds
{
    internal readonly float end;

    public WaitForSeconds(float seconds) => end = Time.time + seconds;
}

public static class Random
{
    static readonly System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public float this[int i] => i == 0 ? x : i == 1 ? y : z;
}

public struct Color
{
    public static Color blue;
}

public static class Debug
{
    /// <summary>
    /// Draws nothing in this stub, unlike Unity, which draws the line in the Scene view.
    /// </summary>
    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
    }
}

public class GameObject
{
    public string name, tag;
    public bool activeSelf = true;
    public readonly Transform transform;
    readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        // Unity sends Awake at once to a component added to an active object; this stub sends
        // nothing, so Scene sends Awake itself.
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

    public void SetActive(bool value)
    {
        activeSelf = value;
        Engine.routines.RemoveAll(r => !value && r.owner.gameObject == this);
    }

    // Inactive objects get no messages.
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var component in components.ToArray())
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (activeSelf && method != null)
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public static GameObject Find(string name) => Engine.objects.Find(o => o.activeSelf && o.name == name);

    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.activeSelf && o.tag == tag);
}

public class Component
{
    public GameObject gameObject;

    public string name => gameObject.name;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    // Euler angles; with no parents, world and local are one.
    public Vector3 position, localEulerAngles;

    /// <summary>
    /// Unity's rotation is a Quaternion; this stub returns the Euler angles, so rotation.y reads
    /// degrees.
    /// </summary>
    public Vector3 rotation
    {
        get => localEulerAngles;
        set => localEulerAngles = value;
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.routines.Add((this, routine));
        }
    }

    public static void print(object message) => Console.WriteLine(message);
}

public class Avatar
{
    public string name;
}

public class Animator : Component
{
    public Avatar avatar;
    readonly Dictionary<string, bool> parameters = new();

    public void SetBool(string name, bool value) => parameters[name] = value;

    public void SetTrigger(string name) => parameters[name] = true;

    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
}

public class CanvasGroup : Component
{
    public float alpha = 1;
    public bool blocksRaycasts = true, interactable = true;
}

public class AudioSource : Component
{
    public bool isPlaying;

    public void Play() => isPlaying = true;

    public void Stop() => isPlaying = false;
}

public class Rigidbody : Component
{
    public bool isKinematic;
}

// A box one unit wide around its object's position.
public class Collider : Component
{
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    /// <summary>
    /// This stub returns the first boxed object in creation order and counts boxes the start lies
    /// inside, whereas Unity reports the hit nearest the start and misses colliders the line starts
    /// within.
    /// </summary>
    public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
    {
        hitInfo = default;
        foreach (var o in Engine.objects)
        {
            // The part of the line inside the box on every axis.
            float enter = 0, leave = 1;
            var box = o.activeSelf ? o.GetComponent<Collider>() : null;
            for (int i = 0; box != null && i < 3; i++)
            {
                float near = o.transform.position[i] - start[i], along = end[i] - start[i];
                float a = (near - 0.5f) / along, b = (near + 0.5f) / along;
                enter = Math.Max(enter, Math.Min(a, b));
                leave = Math.Min(leave, Math.Max(a, b));
            }
            if (box != null && enter <= leave)
            {
                hitInfo.collider = box;
                return true;
            }
        }
        return false;
    }
}
