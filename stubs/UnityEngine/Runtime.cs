// Stand-in for the Unity engine: time, input, log, application, GUI and resources. The members
// marked host side are not Unity's: the start and the tests use them to play the player's part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float timeScale = 1f;
    public static float deltaTime { get; internal set; }
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public enum KeyCode { Escape, P, UpArrow, DownArrow }

public static class Input
{
    /// <summary>Host side: the buttons and keys (KeyCode names) held this frame.</summary>
    public static readonly HashSet<string> held = new HashSet<string>();
    /// <summary>Host side: where each axis is pushed, -1 to 1.</summary>
    public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    private static HashSet<string> down = new HashSet<string>(), before = new HashSet<string>();
    private static readonly Dictionary<string, float> smoothed = new Dictionary<string, float>();

    internal static void NextFrame()
    {
        down = new HashSet<string>(held.Except(before));
        before = new HashSet<string>(held);
        // Like a keyboard axis, the value moves toward where it is pushed at 3 units a second.
        foreach (string axis in axes.Keys.Union(smoothed.Keys).ToList())
        {
            float target = axes.TryGetValue(axis, out float t) ? t : 0f, value = GetAxis(axis), step = 3f * Engine.FrameTime;
            smoothed[axis] = Math.Abs(target - value) <= step ? target : value + Math.Sign(target - value) * step;
        }
    }

    internal static void Reset()
    {
        held.Clear();
        axes.Clear();
        smoothed.Clear();
        before.Clear();
        down.Clear();
    }

    public static float GetAxis(string axisName) => smoothed.TryGetValue(axisName, out float value) ? value : 0f;
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
    public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
}

public static class Debug
{
    /// <summary>Host side: where log lines go.</summary>
    public static Action<string> logged = Console.WriteLine;

    public static void Log(object message) { logged(message == null ? "Null" : message.ToString()); }
}

public static class Application
{
    /// <summary>Host side: set once Quit is called.</summary>
    public static bool quitRequested;

    public static void Quit() { quitRequested = true; }
}

[AttributeUsage(AttributeTargets.Field)]
public class RangeAttribute : Attribute
{
    public RangeAttribute(float min, float max) { }
}

public static class Screen
{
    public static int width => 800;
    public static int height => 600;
}

public class GUIContent
{
    public string text;

    public GUIContent(string text) { this.text = text; }
}

public class GUIStyle
{
    /// <summary>A blank style sets each character in an 8 by 16 pixel cell.</summary>
    public Vector2 CalcSize(GUIContent content) => new Vector2(8 * content.text.Length, 16);
}

public class GUISkin : Object
{
    public GUIStyle GetStyle(string styleName) => new GUIStyle();
}

public static class GUI
{
    /// <summary>Host side: the labels drawn by this frame's OnGUI.</summary>
    public static readonly List<(Rect position, string text)> drawn = new List<(Rect, string)>();

    public static void Label(Rect position, GUIContent content, GUIStyle style) { drawn.Add((position, content.text)); }
}

public static class Resources
{
    /// <summary>Finds an asset file by name in the Resources folder beside the program; null when none is there.</summary>
    public static T Load<T>(string path) where T : Object, new()
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0) return null;
        return new T { name = path };
    }
}
