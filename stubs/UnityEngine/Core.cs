// Stand-in for the Unity engine (UnityEngine), written for this project: objects, game objects,
// components, behaviours, coroutines and the transform hierarchy. The frame loop is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; } = "";

    public static Object Instantiate(Object original) => Host.Clone(original, false, Vector3.zero, Quaternion.identity);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Host.Clone(original, true, position, rotation);
    public static void Destroy(Object obj) => Host.Destroy(obj);

    public static void DontDestroyOnLoad(Object target)
    {
        // Unity keeps only a root object (or a component on one) and warns for a child; this stub
        // marks the child's root as kept instead, so the whole hierarchy above it survives scene
        // loads.
        GameObject g = target as GameObject ?? (target as Component)?.gameObject;
        if (g != null)
            Host.Root(g).persistent = true;
    }

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b)
    {
        if (a is null)
            return b is null || b.destroyed;
        return b is null ? a.destroyed : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
    public override int GetHashCode() => base.GetHashCode();
    public static implicit operator bool(Object o) => o != null;
    public override string ToString() => name + " (" + GetType().FullName + ")";
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool active = true, prefab, persistent;
    public string tag = "Untagged";

    public GameObject() : this("New Game Object") { }

    public GameObject(string name)
    {
        this.name = name;
        transform = (Transform)Attach(new Transform());
        Host.objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parentRef is null || transform.parentRef.gameObject.activeInHierarchy);

    /// <summary>
    /// Unlike Unity, activating or deactivating sends no OnEnable or OnDisable; activation here
    /// only wakes components that were not woken yet.
    /// </summary>
    public void SetActive(bool value)
    {
        active = value;
        if (value)
            Host.WakeTree(transform);
        else
            Host.StopInactiveRoutines();
    }

    internal Component Attach(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    internal Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (components.Find(r.type.IsInstanceOfType) == null)
                AddComponent(r.type);
        Component c = Attach((Component)Activator.CreateInstance(type, true));
        Host.Wake(c);
        return c;
    }

    // The first component assignable to T (T may be a base class or an interface).
    public T GetComponent<T>()
    {
        foreach (Component c in components)
            if (c is T found)
                return found;
        return default(T);
    }

    // This object and its descendants, active ones only.
    public T[] GetComponentsInChildren<T>()
    {
        List<T> list = new();
        Collect(transform, list);
        return list.ToArray();
    }

    private static void Collect<T>(Transform t, List<T> list)
    {
        if (!t.gameObject.activeInHierarchy)
            return;
        foreach (Component c in t.gameObject.components)
            if (c is T found)
                list.Add(found);
        foreach (Transform child in t.children)
            Collect(child, list);
    }

    public void SendMessage(string methodName) => Host.Send(this, methodName, false, null);
    public void SendMessage(string methodName, object value) => Host.Send(this, methodName, true, value);
    /// <summary>
    /// Any tag is accepted here, giving null when no active scene object carries it; Unity throws
    /// for a tag that is not defined in the project.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => Host.objects.Find(g => g.tag == tag && Host.IsScene(g) && g.activeInHierarchy);
}

public class Component : Object
{
    internal bool awoken, started;

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Rigidbody rigidbody => GetComponent<Rigidbody>();
    public Camera camera => GetComponent<Camera>();

    public string tag { get => gameObject.tag; set => gameObject.tag = value; }

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    internal virtual bool isOn => true;

    // Per-frame work of built-in components (animation and audio clocks).
    internal virtual void Advance(float dt) { }
}

public class Behaviour : Component
{
    [SerializeField] private bool on = true;

    /// <summary>
    /// Setting this only flips the flag; Unity also sends OnEnable or OnDisable to the behaviour
    /// when the value changes.
    /// </summary>
    public bool enabled { get => on; set => on = value; }

    internal override bool isOn => on;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);
}

public sealed class Coroutine
{
    internal IEnumerator routine;
    internal MonoBehaviour owner;
    internal int frame;
    internal bool done;
}

// Unit scale only: position = parent.position + parent.rotation * localPosition.
public sealed class Transform : Component
{
    internal Transform parentRef;
    internal readonly List<Transform> children = new();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;

    public Vector3 position
    {
        get => parentRef is null ? localPosition : parentRef.position + parentRef.rotation * localPosition;
        set => localPosition = parentRef is null ? value : Quaternion.Inverse(parentRef.rotation) * (value - parentRef.position);
    }

    public Quaternion rotation
    {
        get => parentRef is null ? localRotation : parentRef.rotation * localRotation;
        set => localRotation = parentRef is null ? value : Quaternion.Inverse(parentRef.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

    public Vector3 right => rotation * Vector3.right;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 forward => rotation * Vector3.forward;

    // Keeps the world position and rotation, as Unity's.
    public Transform parent
    {
        get => parentRef;
        set
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentRef?.children.Remove(this);
            parentRef = value;
            value?.children.Add(this);
            position = p;
            rotation = r;
        }
    }

    public Transform root => parentRef is null ? this : parentRef.root;
    /// <summary>
    /// Matches the name of a direct child only; Unity's Transform also takes a path such as "a/b"
    /// to reach deeper children.
    /// </summary>
    public Transform FindChild(string name) => children.Find(c => c.name == name);
    public void LookAt(Transform target) => LookAt(target.position);

    public void LookAt(Vector3 worldPosition)
    {
        Vector3 d = worldPosition - position;
        if (d.sqrMagnitude > 0f)
            rotation = Quaternion.LookRotation(d, Vector3.up);
    }

    public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
    public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    internal readonly Type type;
    public RequireComponent(Type requiredComponent) => type = requiredComponent;
}

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }
