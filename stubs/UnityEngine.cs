// A plain stand-in for the Unity engine, the host of the game's scripts: not the engine, only the members that
// the scripts call, plus Engine, which lets the example play the engine's part (a scene, messages, frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public static class Engine
{
    // The loaded scene's objects, and the running coroutines with the script that started each.
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(MonoBehaviour owner, IEnumerator body)> routines = new List<(MonoBehaviour, IEnumerator)>();

    // Drops the last scene's objects and starts the clock again, as a fresh run does.
    public static void NewScene()
    {
        objects.Clear();
        routines.Clear();
        Time.time = 0;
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
    static readonly System.Random random = new System.Random();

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
    public float b;

    public static Color blue => new Color { b = 1 };
}

public static class Debug
{
    // There is no renderer, so nothing is drawn.
    public static void DrawLine(Vector3 start, Vector3 end, Color color)
    {
    }
}

public class GameObject
{
    public string name, tag;
    public bool activeSelf = true;
    public readonly Transform transform;
    readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value)
    {
        activeSelf = value;
        if (!value)
        {
            Engine.routines.RemoveAll(r => r.owner.gameObject == this);
        }
    }

    // Calls the method, private or not, on each component; inactive objects get no messages.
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
    public Vector3 position, localEulerAngles;

    // Rotations are kept as Euler angles; with no parents, world and local rotation are one.
    public Vector3 rotation
    {
        get => localEulerAngles;
        set => localEulerAngles = value;
    }
}

public class MonoBehaviour : Component
{
    // Runs the routine up to its first yield now, and the rest in later frames.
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
    // A trigger is kept as a bool that is set.
    readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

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

// A box of the given size around its object's position.
public class Collider : Component
{
    public Vector3 size = new Vector3(1, 1, 1);
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
    {
        hitInfo = default;
        foreach (var box in Engine.objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider>()).Where(c => c != null))
        {
            // The part of the line, from 0 to 1, that lies inside the box on every axis. Where the line runs
            // along an axis, dividing by zero gives infinities that keep it inside or outside that slab.
            float enter = 0, leave = 1;
            for (int i = 0; i < 3; i++)
            {
                float min = box.transform.position[i] - box.size[i] / 2, along = end[i] - start[i];
                float a = (min - start[i]) / along, b = (min + box.size[i] - start[i]) / along;
                enter = Math.Max(enter, Math.Min(a, b));
                leave = Math.Min(leave, Math.Max(a, b));
            }
            if (enter <= leave)
            {
                hitInfo.collider = box;
                return true;
            }
        }
        return false;
    }
}
