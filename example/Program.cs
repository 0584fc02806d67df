using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds the scenes, runs frames of 1/60 s and takes typed input, a line
/// each (see README.md), printing the screen as text.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.Load("Init");
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }
        Console.WriteLine(Engine.HasQuit ? "The game has quit." : "End of input.");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number;
        if (words.Length == 0)
        {
            return;
        }
        if (words.Length == 1 && float.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            for (int i = 0; i < Math.Round(number * 60) && !Engine.HasQuit; i++)
            {
                Engine.Frame(Scenes.Frame);
            }
            PrintScreen();
        }
        else if (line.Contains(" hits "))
        {
            string[] pair = line.Split(" hits ");
            GameObject a = GameObject.Find(pair[0].Trim());
            GameObject b = GameObject.Find(pair[1].Trim());
            if (a == null || b == null)
            {
                Console.WriteLine("No active object at " + (a == null ? pair[0] : pair[1]));
                return;
            }
            Engine.Contact(a, b, (a.transform.position + b.transform.position) * 0.5f);
        }
        else if (words[0].Contains("."))
        {
            Click(words[0], words.Length > 1 ? words[1] : null);
        }
        else if (words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            Engine.HoldAxis(words[0], number);
        }
        else
        {
            Engine.Press(words[0]);
        }
    }

    /* A UI button's click: a public method of the first active component of that type. */
    static void Click(string target, string argument)
    {
        string[] parts = target.Split('.');
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (b.GetType().Name == parts[0])
            {
                MethodInfo method = b.GetType().GetMethod(parts[1]);
                if (method == null)
                {
                    Console.WriteLine("No method " + target);
                    return;
                }
                method.Invoke(b, argument == null ? null : new object[] { argument });
                return;
            }
        }
        Console.WriteLine("No active " + parts[0]);
    }

    public static void PrintScreen()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale.ToString("0.00", CultureInfo.InvariantCulture));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.text != "")
            {
                Console.WriteLine("  " + Engine.PathOf(text.gameObject) + ": " + text.text);
            }
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            Console.WriteLine("  " + Engine.PathOf(image.gameObject) + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)
                + (image.sprite != null ? ", " + image.sprite.name : "") + " at x " + image.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture));
        }
        foreach (Rigidbody2D body in UnityEngine.Object.FindObjectsOfType<Rigidbody2D>())
        {
            Console.WriteLine("  " + Engine.PathOf(body.gameObject) + ": at " + body.position + ", velocity " + body.velocity);
        }
    }
}
