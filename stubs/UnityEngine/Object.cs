// Stand-in for the Unity engine: objects, components and the transform hierarchy, as plain C#.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public enum HideFlags { None = 0, DontSave = 52 }

public class Object
{
    internal bool destroyed;
    private string objectName;

    public virtual string name { get { return objectName; } set { objectName = value; } }
    public HideFlags hideFlags { get; set; }

    /// <summary>Takes effect at the end of the frame, as in Unity.</summary>
    public static void Destroy(Object obj)
    {
        if (obj) Engine.pendingDestroy.Add(obj);
    }

    public static void DontDestroyOnLoad(Object target)
    {
        GameObject go = target as GameObject ?? (target as Component)?.gameObject;
        // Marks the root of a child's hierarchy as kept, unlike Unity, which keeps only root
        // objects and warns when given a child.
        go.transform.root.gameObject.keptOnLoad = true;
    }

    /// <summary>The components of that type on active objects.</summary>
    public static T[] FindObjectsOfType<T>() where T : Object
    {
        return Engine.Components<T>().ToArray();
    }

    internal virtual void DestroyNow() { destroyed = true; }

    private static bool Alive(Object obj) => !(obj is null) && !obj.destroyed;

    // A destroyed object compares equal to null, as Unity's objects do.
    public static implicit operator bool(Object obj) => Alive(obj);
    public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => ReferenceEquals(this, other);
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name + " (" + GetType().FullName + ")";
}

public sealed class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool keptOnLoad;
    private bool active = true;

    public string tag { get; set; } = "Untagged";
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Only sets the flag; unlike Unity, it calls no OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) { active = value; }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        if (component is MonoBehaviour behaviour) Engine.behaviours.Add(behaviour);
        return component;
    }

    public T GetComponent<T>() where T : class
    {
        return components.FirstOrDefault(c => c is T && !c.destroyed) as T;
    }

    /// <summary>Finds an active object by name, or by a path such as "HUD/Overlay Canvas/Pause Menu".</summary>
    public static GameObject Find(string name)
    {
        return Engine.objects.FirstOrDefault(o => !o.destroyed && o.activeInHierarchy && ("/" + o.transform.Path).EndsWith("/" + name));
    }

    internal override void DestroyNow()
    {
        base.DestroyNow();
        components.ForEach(c => c.DestroyNow());
        transform.children.ToList().ForEach(child => child.gameObject.DestroyNow());
        transform.parent?.children.Remove(transform);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

    public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    /// <summary>
    /// Returns nothing here, unlike Unity's, which returns a Coroutine.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) { Engine.Resume(new Engine.Timer { owner = this, routine = routine }); }

    public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
        Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, at = Engine.now + time, rate = repeatRate });
    }

    public void CancelInvoke(string methodName)
    {
        Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
    }
}

public class Transform : Component
{
    private Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

    /// <summary>Setting it keeps the world position, as in Unity.</summary>
    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            Vector3 world = position;
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
            position = world;
        }
    }

    public Transform root => parent == null ? this : parent.root;
    public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

    // A child's local position is scaled by its parents, so it flips with them.
    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
        set
        {
            if (parent == null) { localPosition = value; return; }
            Vector3 offset = value - parent.position, scale = parent.lossyScale;
            localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
        }
    }

    public Transform GetChild(int index) => children[index];
    public void Translate(Vector3 translation) { position += translation; }

    internal string Path => parent == null ? name : parent.Path + "/" + name;
}
