// Stand-in for the Unity engine (UnityEngine), written for this project. Host is the host program's
// part that the Unity player would do: scenes (register, load), frames (Start, FixedUpdate, Update,
// coroutines, animation/audio clocks, LateUpdate, OnGUI, destroys with OnDestroy), prefabs and GUI
// clicks; it also holds the engine's message calls (by reflection) and Instantiate's copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static float frameStep = 1f / 60f;
    internal static readonly List<GameObject> objects = new();
    internal static readonly List<Coroutine> routines = new();
    internal static bool inFrame, loading;
    internal static float delta;
    private static int frameSerial;
    private static string pendingLoad;
    private static readonly List<Object> doomed = new();
    private static readonly Dictionary<string, Action> scenes = new();
    private static readonly Dictionary<(Type, string, int), MethodInfo> methods = new();

    public static void RegisterScene(string name, Action build) => scenes[name] = build;
    public static bool HasScene(string name) => scenes.ContainsKey(name);
    public static void Click(string text) => GUI.clicks.Add(text);

    // Takes root and its hierarchy out of the scene: never updated or woken, not found by tag.
    public static void MakePrefab(GameObject root)
    {
        root.transform.parent = null;
        root.prefab = true;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
            Frame();
    }

    public static void Frame()
    {
        delta = frameStep * Time.timeScale;
        frameSerial++;
        inFrame = true;
        try
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in Live())
                {
                    if (c.started || c.destroyed || !c.isOn || !c.gameObject.activeInHierarchy)
                        continue;
                    any = c.started = true;
                    Wake(c);
                    Call(c, "Start", 0, null);
                }
            }
            // FixedUpdate runs exactly once each frame here, and not at all while timeScale is 0;
            // Unity runs it as many times as fixed timesteps have passed since the last frame,
            // which can be zero or several.
            if (Time.timeScale > 0f)
            {
                foreach (GameObject g in objects)
                    foreach (Rigidbody body in g.components.FindAll(c => c is Rigidbody))
                        body.torque = Vector3.zero;
                Pass("FixedUpdate");
            }
            Pass("Update");
            StepRoutines();
            foreach (Component c in Live())
                if (Ready(c))
                    c.Advance(delta);
            Pass("LateUpdate");
            GUI.lastButtons.Clear();
            // OnGUI is called once a frame here; Unity calls it several times a frame, once for
            // each GUI event (layout, repaint and each input event).
            Pass("OnGUI");
            GUI.clicks.Clear();
            FlushDestroys();
            for (string name = pendingLoad; name != null; name = pendingLoad)
            {
                pendingLoad = null;
                Load(name);
            }
        }
        finally
        {
            inFrame = false;
        }
        Time.frameCount++;
        Time.time += delta;
    }

    // For tests: destroys everything and clears all state; registered scenes are kept.
    public static void Reset()
    {
        // Until none is left: an OnDestroy may make an object (a service's singleton) again.
        while (objects.Count > 0)
            Kill(objects[0]);
        routines.Clear();
        doomed.Clear();
        pendingLoad = null;
        PlayerPrefs.DeleteAll();
        Input.Clear();
        GUI.clicks.Clear();
        GUI.lastButtons.Clear();
        Time.timeScale = 1f;
        Time.frameCount = frameSerial = 0;
        Time.time = 0f;
        Application.loadedLevelName = "";
        Application.platform = RuntimePlatform.LinuxPlayer;
        inFrame = loading = false;
    }

    private static List<Component> Live()
    {
        List<Component> list = new();
        foreach (GameObject g in objects)
            if (IsScene(g) && g.activeInHierarchy)
                list.AddRange(g.components);
        return list;
    }

    private static bool Ready(Component c) => c.started && !c.destroyed && c.isOn && c.gameObject.activeInHierarchy;

    private static void Pass(string message)
    {
        foreach (Component c in Live())
            if (Ready(c))
                Call(c, message, 0, null);
    }

    internal static GameObject Root(GameObject g) => g.transform.root.gameObject;
    internal static bool IsScene(GameObject g) => !Root(g).prefab;

    internal static void Wake(Component c)
    {
        if (loading || c.awoken || c.destroyed || !IsScene(c.gameObject) || !c.gameObject.activeInHierarchy)
            return;
        c.awoken = true;
        Call(c, "Awake", 0, null);
    }

    internal static void WakeTree(Transform t)
    {
        foreach (Component c in t.gameObject.components.ToArray())
            Wake(c);
        foreach (Transform child in t.children.ToArray())
            WakeTree(child);
    }

    // Outside a frame the load runs at once; during a frame, at its end.
    internal static void RequestLoad(string name)
    {
        if (inFrame)
            pendingLoad = name;
        else
            Load(name);
    }

    private static void Load(string name)
    {
        if (!scenes.TryGetValue(name, out Action build))
        {
            Debug.LogError("Level '" + name + "' couldn't be loaded: no scene of that name is registered.");
            return;
        }
        FlushDestroys();
        foreach (GameObject g in objects.ToArray())
            if (!Root(g).persistent)
                Kill(g);
        Application.loadedLevelName = name;
        loading = true;
        try
        {
            build();
        }
        finally
        {
            loading = false;
        }
        WakeAll(objects.ToArray());
    }

    private static void WakeAll(IEnumerable<GameObject> list)
    {
        foreach (GameObject g in list)
            foreach (Component c in g.components.ToArray())
                Wake(c);
    }

    internal static void Destroy(Object obj)
    {
        if (obj is Transform)
            Debug.LogError("Destroying the Transform component is not allowed; destroy its game object.");
        else if (obj != null)
            doomed.Add(obj);
    }

    private static void FlushDestroys()
    {
        Object[] list = doomed.ToArray();
        doomed.Clear();
        foreach (Object o in list)
            Kill(o);
    }

    private static void Kill(Object o)
    {
        if (o.destroyed)
            return;
        o.destroyed = true;
        if (o is Component c)
        {
            c.gameObject.components.Remove(c);
            Farewell(c);
        }
        if (!(o is GameObject g))
            return;
        foreach (Transform child in g.transform.children.ToArray())
            Kill(child.gameObject);
        g.transform.parentRef?.children.Remove(g.transform);
        objects.Remove(g);
        foreach (Component part in g.components)
        {
            part.destroyed = true;
            Farewell(part);
        }
    }

    // As in Unity, OnDestroy reaches only components that were woken.
    private static void Farewell(Component c)
    {
        if (c.awoken)
            Call(c, "OnDestroy", 0, null);
    }

    internal static void Send(GameObject g, string name, bool hasValue, object value)
    {
        if (!g.activeInHierarchy)
            return;
        // A message that no component answers is dropped silently; Unity's SendMessage with its
        // default options logs an error saying it has no receiver.
        foreach (Component c in g.components.ToArray())
            if (!(hasValue && Call(c, name, 1, value)) && !Call(c, name, 0, null) && !hasValue)
                Call(c, name, 1, null);
    }

    // Calls the method found first walking up from the runtime type (invoked virtually); an
    // IEnumerator result is started as a coroutine. False when there is no such method.
    internal static bool Call(Component c, string name, int argc, object arg)
    {
        if (!(c is MonoBehaviour behaviour))
            return false;
        (Type, string, int) key = (c.GetType(), name, argc);
        if (!methods.TryGetValue(key, out MethodInfo method))
        {
            for (Type t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = Array.Find(t.GetMethods(Declared), m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc);
            methods[key] = method;
        }
        if (method == null)
            return false;
        // Exceptions from the called method are not caught, so one thrown by Awake, Start, Update
        // or another message leaves Frame and skips the rest of that frame; Unity logs such an
        // exception and goes on with the other scripts.
        object result = method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, argc == 0 ? null : new[] { arg }, null);
        if (result is IEnumerator routine)
            behaviour.StartCoroutine(routine);
        return true;
    }

    // The first step runs at once; then one step a frame (any yielded value means "next frame").
    internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
    {
        if (!owner.gameObject.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
            return null;
        }
        Coroutine r = new Coroutine { routine = routine, owner = owner };
        routines.Add(r);
        Step(r);
        return r;
    }

    private static void Step(Coroutine r)
    {
        r.frame = frameSerial;
        try
        {
            r.done |= !r.routine.MoveNext();
        }
        catch
        {
            r.done = true;
            throw;
        }
    }

    private static void StepRoutines()
    {
        foreach (Coroutine r in routines.ToArray())
        {
            r.done |= r.owner.destroyed || !r.owner.gameObject.activeInHierarchy;
            if (!r.done && r.frame < frameSerial)
                Step(r);
        }
        routines.RemoveAll(r => r.done);
    }

    internal static void StopInactiveRoutines()
    {
        foreach (Coroutine r in routines)
            r.done |= !r.owner.gameObject.activeInHierarchy;
    }

    internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
    {
        if (original == null)
            throw new ArgumentException("The Object you want to instantiate is null.");
        GameObject source = original as GameObject ?? ((Component)original).gameObject;
        Dictionary<object, object> map = new(ReferenceEqualityComparer.Instance);
        List<GameObject> made = new();
        GameObject root = CloneTree(source, null, map, made);
        root.name = source.name + "(Clone)";
        root.transform.localPosition = placed ? position : source.transform.position;
        root.transform.localRotation = placed ? rotation : source.transform.rotation;
        foreach (KeyValuePair<object, object> pair in map)
            if (pair.Key is Component from && !(from is Transform))
                CopyFields(from, pair.Value, map);
        WakeAll(made);
        return (Object)map[original];
    }

    private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
    {
        GameObject g = new(source.name) { tag = source.tag, active = source.active };
        made.Add(g);
        map[source] = g;
        map[source.transform] = g.transform;
        g.transform.parentRef = parent;
        parent?.children.Add(g.transform);
        g.transform.localPosition = source.transform.localPosition;
        g.transform.localRotation = source.transform.localRotation;
        foreach (Component c in source.components)
            if (!(c is Transform))
                map[c] = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
        foreach (Transform child in source.transform.children)
            CloneTree(child.gameObject, g.transform, map, made);
        return g;
    }

    // Copies what Unity serializes: public fields and [SerializeField] ones, across the class chain.
    private static void CopyFields(object from, object to, Dictionary<object, object> map)
    {
        for (Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(Declared))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
    }

    // References into the copied hierarchy point at the copies; arrays, lists and [Serializable]
    // plain classes are copied deep; anything else is kept.
    private static object CopyValue(object value, Dictionary<object, object> map)
    {
        Type t = value?.GetType();
        if (value is Object o)
            return map.TryGetValue(o, out object mapped) ? mapped : o;
        if (value is IList list && (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            IList copy = t.IsArray ? (IList)((Array)value).Clone() : (IList)Activator.CreateInstance(t, value);
            for (int i = 0; i < copy.Count; i++)
                copy[i] = CopyValue(list[i], map);
            return copy;
        }
        if (t != null && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(value is Delegate))
        {
            object copy = Activator.CreateInstance(t, true);
            CopyFields(value, copy, map);
            return copy;
        }
        // Unlike Unity, a field of a type it does not serialize (a dictionary, a delegate, an
        // interface) is copied as the same reference, so the original and the clone share it; in
        // Unity the clone keeps the value its own initializer gave.
        return value;
    }
}
