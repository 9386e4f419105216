// Stand-in for the Unity engine: bodies, box colliders, audio, animator and materials. Nothing is
// drawn or heard; each remembers what it was told, and Engine moves the bodies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

/// <summary>A non-kinematic body falls by gravity; it collides with nothing.</summary>
public class Rigidbody2D : Component
{
    public bool isKinematic;
    public float gravityScale = 1f;
    internal Vector2 velocity;
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
    public Vector2 offset;

    public Bounds bounds
    {
        get
        {
            Vector2 size = ((BoxCollider2D)this).size;
            Vector3 scale = transform.lossyScale;
            return new Bounds(transform.position + Vector3.Scale(scale, offset),
                new Vector3(Math.Abs(scale.x * size.x), Math.Abs(scale.y * size.y)));
        }
    }
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1, 1);
}

public static class Physics2D
{
    /// <summary>Enabled colliders of active objects that overlap the box (touching is not overlapping).</summary>
    public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle)
    {
        Bounds box = new Bounds(point, size);
        return Engine.Components<Collider2D>().Where(c => c.enabled && Engine.Overlap(c.bounds, box)).ToArray();
    }
}

public enum ForceMode { Acceleration = 5 }

/// <summary>Only spins: torque changes the angular velocity, capped at maxAngularVelocity.</summary>
public class Rigidbody : Component
{
    public float maxAngularVelocity = 7f;
    public Vector3 angularVelocity;
    internal Vector3 torque;

    public void AddRelativeTorque(Vector3 torque, ForceMode mode) { this.torque += torque; }
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    /// <summary>Host side: told of every Play, so the start can say what is heard.</summary>
    public static Action<AudioSource> played;

    public AudioClip clip;
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        played?.Invoke(this);
    }

    public void Stop() { isPlaying = false; }
}

public class Animator : Behaviour
{
    private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

    public void SetBool(string name, bool value) { parameters[name] = value; }
    public void SetFloat(string name, float value) { parameters[name] = value; }
    public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
}

public class Renderer : Behaviour
{
    public Material material { get; set; }
}

public class SpriteRenderer : Renderer
{
}

public class Shader : Object
{
    // The shaders this stand-in has, as Unity has its built-in ones.
    private static readonly Dictionary<string, Shader> shaders = new[] { "Standard", "Hidden/Internal-Colored" }
        .ToDictionary(n => n, n => new Shader { name = n });
    private static readonly Dictionary<string, int> properties = new Dictionary<string, int>();

    public static Shader Find(string name) => shaders.TryGetValue(name, out Shader shader) ? shader : null;

    public static int PropertyToID(string name)
    {
        if (!properties.TryGetValue(name, out int id)) properties[name] = id = properties.Count + 1;
        return id;
    }
}

public class Material : Object
{
    private readonly Dictionary<int, float> floats = new Dictionary<int, float>();

    public Material(Shader shader) { name = shader.name; }

    public void SetFloat(int nameID, float value) { floats[nameID] = value; }
    public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0f;
}
