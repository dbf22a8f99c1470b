// Stand-in for the Unity engine (UnityEngine), written for this project: time, player prefs (in
// memory), the log, the application, input, the screen and GUI buttons, all fed by the host.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine;

public static class Time
{
    public static float timeScale { get; set; } = 1f;

    // Fixed for the whole frame (taken at its start); outside a frame, frameStep * timeScale.
    public static float deltaTime => Host.inFrame ? Host.delta : Host.frameStep * timeScale;
    public static float time { get; internal set; }
    public static int frameCount { get; internal set; }
}

public static class PlayerPrefs
{
    private static readonly Dictionary<string, int> ints = new();
    public static int GetInt(string key) => GetInt(key, 0);
    public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int v) ? v : defaultValue;
    public static void SetInt(string key, int value) => ints[key] = value;
    public static void DeleteAll() => ints.Clear();
    public static void Save() { }
}

// One line each on Console.Error (looked up at call time, so tests can redirect it).
public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(Text(message));
    public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + Text(message));
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + Text(message));
    private static string Text(object m) => m == null ? "Null" : m is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : m.ToString();
}

public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsPlayer, OSXPlayer }

public static class Application
{
    public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
    public static string loadedLevelName { get; internal set; } = "";
    public static void LoadLevel(string name) => Host.RequestLoad(name);
}

public enum KeyCode { None, A, E, R, Z, UpArrow, DownArrow, LeftArrow, RightArrow }

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch
{
    public int fingerId;
    public Vector2 position;
    public TouchPhase phase;
    public Touch(int fingerId, Vector2 position, TouchPhase phase) => (this.fingerId, this.position, this.phase) = (fingerId, position, phase);
}

public static class Input
{
    private static readonly HashSet<KeyCode> keys = new();
    public static Touch[] touches { get; set; } = new Touch[0];
    public static bool GetKey(KeyCode key) => keys.Contains(key);

    public static void SetKey(KeyCode key, bool down)
    {
        if (down)
            keys.Add(key);
        else
            keys.Remove(key);
    }

    internal static void Clear()
    {
        keys.Clear();
        touches = new Touch[0];
    }
}

public static class Screen
{
    public static int width = 1280, height = 720;
}

public static class GUI
{
    // The buttons drawn in the last OnGUI pass, for the host.
    public static readonly List<string> lastButtons = new();
    internal static readonly List<string> clicks = new();

    // True once for a click queued with Host.Click(text).
    public static bool Button(Rect position, string text)
    {
        lastButtons.Add(text);
        return clicks.Remove(text);
    }
}
