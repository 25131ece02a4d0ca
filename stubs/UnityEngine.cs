// A plain stand-in for the Unity engine, not Unity; it draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    // A destroyed object equals null.
    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

    public static T[] FindObjectsOfType<T>() => Engine.objects.Where(obj => obj.activeInHierarchy).SelectMany(obj => obj.components.OfType<T>()).ToArray();

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = Copy(original, null);
        // The rotation argument is ignored, unlike Unity, which gives the copy that rotation.
        copy.transform.localPosition = position;
        Engine.Wake(copy.transform.GetComponentsInChildren<MonoBehaviour>());
        return copy;
    }

    static GameObject Copy(GameObject original, Transform parent)
    {
        GameObject copy = new GameObject();
        // Memberwise copies keep references, list elements included, pointing at the original's
        // objects, unlike Unity, which repoints references within the copied hierarchy.
        copy.components = original.components.Select(component => (Component)component.MemberwiseClone()).ToList();
        copy.transform = (Transform)copy.components[0];
        copy.transform.parent = parent;
        foreach (Component component in copy.components)
        {
            component.gameObject = copy;
            // the copy's lists are its own
            foreach (FieldInfo field in component.GetType().GetFields())
            {
                if (field.GetValue(component) is IList list)
                {
                    field.SetValue(component, Activator.CreateInstance(list.GetType(), list));
                }
            }
        }
        foreach (Transform child in original.transform.children.ToArray())
        {
            Copy(child.gameObject, copy.transform);
        }
        return copy;
    }

    public static void Destroy(GameObject obj) => Engine.toDestroy.Add(obj);
}

public static class Engine
{
    internal static List<GameObject> objects = new(), toDestroy = new();
    internal static List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new();

    public static void Frame(float length)
    {
        Time.deltaTime = length * Time.timeScale;
        Time.time += Time.deltaTime;
        var waiting = coroutines.ToArray();
        Array.ForEach(Object.FindObjectsOfType<MonoBehaviour>(), behaviour => behaviour.Call("Update"));
        foreach (var coroutine in waiting)
        {
            // Each coroutine resumes once per frame whatever it yielded, unlike Unity, which
            // honours waits such as WaitForSeconds.
            if (coroutine.owner == null || !coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
            }
        }
        toDestroy.ForEach(Kill);
        toDestroy.Clear();
        Input.mouseScrollDelta = new Vector2();
    }

    internal static void Wake(MonoBehaviour[] behaviours)
    {
        Array.ForEach(behaviours, behaviour => behaviour.Call("Awake"));
        // Start runs right after Awake, unlike Unity, which delays Start until just before the
        // behaviour's first Update.
        Array.ForEach(behaviours, behaviour => behaviour.Call("Start"));
    }

    internal static void Kill(GameObject obj)
    {
        Array.ForEach(obj.transform.children.ToArray(), child => Kill(child.gameObject));
        obj.components.ForEach(component => component.destroyed = true);
        obj.destroyed = true;
        objects.Remove(obj);
    }
}

public class GameObject : Object
{
    public Transform transform;
    internal List<Component> components = new();
    bool active = true;

    public GameObject()
    {
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

    public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();

    /// <summary>
    /// Inactive children are included, unlike Unity's GetComponentsInChildren without an argument,
    /// which skips them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            Engine.coroutines.Add((this, routine));
        }
    }

    // by name; a subclass's method hides its base's
    internal void Call(string name)
    {
        for (Type type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            if (type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is MethodInfo method)
            {
                method.Invoke(this, null);
                return;
            }
        }
    }
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition, localScale = new(1, 1, 1), eulerAngles;

    internal IEnumerable<Transform> children => Engine.objects.Select(obj => obj.transform).Where(transform => ReferenceEquals(transform.parent, this));

    public Vector3 position
    {
        get
        {
            if (parent == null)
            {
                return localPosition;
            }
            // Only the parent's z angle is applied and its scale ignored, unlike Unity, whose
            // world position uses the parent's full rotation and scale.
            float turn = parent.eulerAngles.z * MathF.PI / 180, x = localPosition.x, y = localPosition.y;
            return new Vector3(parent.position.x + x * MathF.Cos(turn) - y * MathF.Sin(turn), parent.position.y + x * MathF.Sin(turn) + y * MathF.Cos(turn), 0);
        }
    }
}

public record struct Vector2(float x, float y)
{
    public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public record struct Color(float r, float g, float b, float a);

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static float Clamp01(float value) => Clamp(value, 0, 1);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Random
{
    static System.Random random = new();

    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + random.NextSingle() * (max - min);
}

public static class Time
{
    public static float timeScale = 1, deltaTime, time;
}

public static class Input
{
    public static Vector2 mouseScrollDelta;
}

public static class Physics2D
{
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
    {
        float length = Vector2.Distance(direction, new Vector2()), x = direction.x / length, y = direction.y / length;
        // Returns the first listed circle the segment touches, not the nearest, unlike Unity,
        // which reports the closest hit.
        return new RaycastHit2D(Object.FindObjectsOfType<CircleCollider2D>().FirstOrDefault(circle =>
        {
            Vector2 centre = circle.transform.position;
            float along = Math.Clamp((centre.x - origin.x) * x + (centre.y - origin.y) * y, 0, distance);
            return Vector2.Distance(centre, new Vector2(origin.x + x * along, origin.y + y * along)) <= circle.radius;
        }));
    }
}

public record struct RaycastHit2D(CircleCollider2D collider)
{
    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public class RangeAttribute(float min, float max) : Attribute;

public class CircleCollider2D : Component
{
    public float radius;
}

public class RelativeJoint2D : Component
{
    public float angularOffset;
}

public class SpriteRenderer : Component
{
    public Color color = new(1, 1, 1, 1);
}

public class ParticleSystem : Component;

public class Canvas : Component;
