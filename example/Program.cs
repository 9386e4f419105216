using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: plays the host's part on the stand-in engine, one typed command a line (README.md
/// lists them), and after each prints what a player would see.
/// </summary>
public static class Program
{
    static readonly List<string> heard = new List<string>();

    public static void Main()
    {
        Debug.logged = line => heard.Add("log: " + line);
        AudioSource.played = source => heard.Add("sound: " + source.name + " plays " + source.clip.name);
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Step();
        Show();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            try { Run(line.Trim()); }
            catch (Exception e) { heard.Add("error: " + (e.InnerException ?? e).Message); }
            Show();
            if (Application.quitRequested)
            {
                Console.WriteLine("Application quit.");
                return;
            }
        }
    }

    /// <summary>Plays one command; the tests play theirs through it too.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ');
        if (words[0] == "run")
        {
            foreach (string word in words.Skip(2))
            {
                string[] axis = word.Split('=');
                if (axis.Length == 2) Input.axes[axis[0]] = float.Parse(axis[1]);
                else Input.held.Add(word);
            }
            Engine.Step(int.Parse(words[1]));
            Input.axes.Clear();
            Input.held.Clear();
        }
        else if (words[0] == "click")
        {
            string[] handler = words[1].Split('.');
            MonoBehaviour target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == handler[0]);
            if (target == null) throw new InvalidOperationException("no " + handler[0] + " on screen");
            MethodInfo method = target.GetType().GetMethod(handler[1]);
            string text = string.Join(" ", words.Skip(2));
            method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { text });
            Engine.Step();
        }
        else if (words[0] == "load")
        {
            SceneManager.LoadScene(words[1]);
            Engine.Step();
        }
        else if (words[0] == "float")
        {
            FloatingText.Show(words[1], words[2], new CenteredTextPositioner(float.Parse(words[3])));
            Engine.Step();
        }
        else if (words[0] == "material")
        {
            MaterialFactory factory = new MaterialFactory();
            List<Material> made = new List<Material>();
            foreach (string shaderName in words.Skip(1))
                try
                {
                    Material material = factory.Get(shaderName);
                    heard.Add("material: " + material.name + ", " + material.hideFlags + (made.Contains(material) ? ", the same one again" : ""));
                    made.Add(material);
                }
                catch (ArgumentException e) { heard.Add("error: " + e.Message); }
            factory.Dispose();
            Engine.Step();
            heard.Add("after Dispose, destroyed: " + made.All(m => m == null));
        }
        else
        {
            throw new InvalidOperationException("unknown command: " + line);
        }
    }

    static void Show()
    {
        Console.WriteLine("[" + SceneManager.GetActiveScene().name + "]" + (Time.timeScale == 0 ? " paused" : ""));
        Console.WriteLine("  panels: " + string.Join(", ", Scenes.Panels.Where(p => p && p.activeInHierarchy).Select(p => p.name)));
        foreach (Text text in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            Console.WriteLine("  text " + text.name + ": \"" + text.text + "\"");
        foreach (Player player in Object.FindObjectsOfType<Player>())
        {
            Animator animator = player.GetComponent<Animator>();
            Console.WriteLine("  " + player.name + " \"" + player.nameOfThePlayer + "\" at " + (Vector2)player.transform.position
                + " facing " + (player.transform.localScale.x > 0 ? "right" : "left")
                + (animator.GetBool("isGrounded") ? ", grounded" : ", in the air") + (player.IsDead ? ", dead" : ""));
        }
        foreach (KillingZone zone in Object.FindObjectsOfType<KillingZone>())
            Console.WriteLine("  killing zone top at y " + zone.GetComponent<BoxCollider2D>().bounds.max.y.ToString("F2")
                + (GameObject.Find("Fire") ? ", Fire burning" : ", Fire out"));
        foreach (BrokenBranches branch in Object.FindObjectsOfType<BrokenBranches>())
            Console.WriteLine("  branch at " + (Vector2)branch.transform.position);
        foreach (ExampleWheelController wheel in Object.FindObjectsOfType<ExampleWheelController>())
            Console.WriteLine("  wheel spins " + wheel.GetComponent<Rigidbody>().angularVelocity.x.ToString("F2") + " rad/s around x, _MotionAmount "
                + wheel.motionVectorRenderer.material.GetFloat(Shader.PropertyToID("_MotionAmount")).ToString("F2"));
        foreach ((Rect position, string text) label in GUI.drawn)
            Console.WriteLine("  label \"" + label.text + "\" at (" + label.position.x + ", " + label.position.y + ")");
        // Repeated lines are collapsed, as Unity's console does.
        foreach (IGrouping<string, string> same in heard.GroupBy(l => l))
            Console.WriteLine("  " + same.Key + (same.Count() > 1 ? "  (x" + same.Count() + ")" : ""));
        heard.Clear();
    }
}
