// Stand-in for the Unity engine (UnityEngine), written for this project: the built-in components and
// assets the game uses. No physics is simulated; animation and audio only keep their clocks.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity, centerOfMass;
    public float mass = 1f;
    public bool freezeRotation;

    // The torque applied during the current physics step (zeroed before each FixedUpdate pass).
    public Vector3 torque;
    public void AddTorque(Vector3 torque) => this.torque += torque;
    public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);
}

public class Collider : Component
{
    public bool isTrigger;
}

public class Collision
{
    public Collision(Collider other) => collider = other;

    public Collider collider { get; }
    public GameObject gameObject => collider.gameObject;
    public Transform transform => collider.transform;
}

public struct SoftJointLimit
{
    public float limit;
}

public class ConfigurableJoint : Component
{
    public SoftJointLimit linearLimit;
}

public class Camera : Behaviour
{
    public float nearClipPlane = 0.3f, fieldOfView = 60f;
}

public class Texture : Object
{
    public Texture() { }

    public Texture(string name) => this.name = name;
}

public class Material : Object
{
    public Texture mainTexture;
}

public class Renderer : Component
{
    [SerializeField] private Material shared;
    private bool own;

    // This renderer's own material, made on first use (for a clone: a copy of the original's).
    public Material material
    {
        get
        {
            if (!own)
                shared = shared == null ? new Material() : new Material { name = shared.name, mainTexture = shared.mainTexture };
            own = true;
            return shared;
        }
    }
}

public class MeshRenderer : Renderer { }

public class SkinnedMeshRenderer : Renderer { }

public class AudioClip : Object
{
    public AudioClip(string name, float length) => (this.name, this.length) = (name, length);

    public float length { get; }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1f;
    public bool loop;

    public bool isPlaying { get; private set; }
    public float time { get; set; }

    public void Play() => (time, isPlaying) = (0f, clip != null);
    public void Stop() => (time, isPlaying) = (0f, false);

    // A non-looping source stops at the clip's end; a looping one wraps.
    internal override void Advance(float dt)
    {
        if (!isPlaying)
            return;
        time += dt;
        float length = clip == null ? 0f : clip.length;
        if (time >= length && loop && length > 0f)
            time = Mathf.Repeat(time, length);
        else if (time >= length)
            Stop();
    }
}

public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

public class AnimationClip : Object
{
    public WrapMode wrapMode;
    public AnimationClip(string name, float length, WrapMode mode) => (this.name, this.length, wrapMode) = (name, length, mode);

    public float length { get; }
}

[Serializable]
public class AnimationState
{
    public string name;
    public AnimationClip clip;
    public float time, speed = 1f;
    public bool enabled;
    public float length => clip.length;

    public float normalizedTime { get => length > 0f ? time / length : 1f; set => time = value * length; }
}

public class Animation : Behaviour
{
    public AnimationClip clip;
    [SerializeField] private List<AnimationState> states = new();
    private AnimationState playing;
    public AnimationState this[string name] => states.Find(s => s.name == name);
    public bool isPlaying => playing != null;
    public bool IsPlaying(string name) => playing != null && playing.name == name;

    public void AddClip(AnimationClip clip, string newName)
    {
        AnimationState s = this[newName];
        if (s == null)
            states.Add(s = new AnimationState { name = newName });
        s.clip = clip;
    }

    // Makes it the only playing state, from time 0; false for an unknown name.
    public bool Play(string name)
    {
        AnimationState s = this[name];
        if (s == null)
            return false;
        Stop();
        playing = s;
        s.enabled = true;
        return true;
    }


    public void Stop()
    {
        foreach (AnimationState s in states)
            (s.enabled, s.time) = (false, 0f);
        playing = null;
    }

    // Loop (and PingPong) wrap; the other modes hold at the end and stay playing (ClampForever).
    internal override void Advance(float dt)
    {
        if (playing == null)
            return;
        float length = playing.length, t = playing.time + dt * playing.speed;
        WrapMode mode = playing.clip.wrapMode;
        bool wraps = mode == WrapMode.Loop || mode == WrapMode.PingPong;
        playing.time = wraps ? (length > 0f ? Mathf.Repeat(t, length) : 0f) : Mathf.Clamp(t, 0f, length);
    }
}
