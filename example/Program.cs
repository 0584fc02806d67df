/*
 * Reads commands from standard input, one a line, and turns each into engine calls: a lone number
 * runs that many seconds of 1/60 s frames and then prints the screen, while other forms report a
 * contact, place an object, call a component's method, hold an axis or press a button. Main
 * registers the scene builders and loads Init before the loop, which ends at end of input or once
 * the game has asked to quit. PrintScreen reads the live world through FindObjectsOfType and
 * prints it as text.
 */
using System;
using System.Globalization;
using System.Linq;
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
        // HasQuit is checked before each read, so no further line is read once a command has made
        // the game quit.
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }
        Console.WriteLine(Engine.HasQuit ? "The game has quit." : "End of input.");
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number, y;
        if (words.Length == 0)
        {
            return;
        }
        // A lone number is seconds of game time: 0.5 runs Math.Round(30) = 30 frames, while 0.004
        // rounds to 0 frames and only prints the screen; the frames stop early once the game
        // quits.
        if (words.Length == 1 && Number(words[0], out number))
        {
            for (int i = 0; i < Math.Round(number * 60) && !Engine.HasQuit; i++)
            {
                Engine.Frame(Scenes.Frame);
            }
            PrintScreen();
        }
        else if (line.Contains(" hits "))
        {
            // Only the pieces before and after the first " hits " are used, and the contact point
            // is the midpoint of the two positions, so objects at (0, 0) and (2, 0) touch at (1,
            // 0).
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
        else if (words.Length >= 4 && words[words.Length - 3] == "at" && Number(words[words.Length - 2], out number) && Number(words[words.Length - 1], out y))
        {
            // The last three words must be "at x y", so "Player1/Body at 2 0" puts that object at
            // (2, 0); cutting at the last " at " keeps a path that itself contains " at ".
            Place(line.Substring(0, line.LastIndexOf(" at ")), number, y);
        }
        else if (words[0].Contains("."))
        {
            // This test comes after the number forms, so "1.5" alone runs frames and "A at 1.5 2"
            // places an object, instead of either becoming a call; "Type.Method arg" passes arg as
            // a string.
            Click(words[0], words.Length > 1 ? words[1] : null);
        }
        else if (words.Length >= 2 && Number(words[words.Length - 1], out number))
        {
            // The axis keeps this value for every later frame until it is held again, e.g.
            // "Horizontal -1" lasts until "Horizontal 0".
            Engine.HoldAxis(string.Join(" ", words.Take(words.Length - 1)), number);
        }
        else
        {
            // Only the first word counts, and it is down for the next frame alone.
            Engine.Press(words[0]);
        }
    }

    static bool Number(string word, out float value)
    {
        return float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    /* Where the engine's physics brought an object to rest. */
    static void Place(string path, float x, float y)
    {
        GameObject g = GameObject.Find(path);
        if (g == null)
        {
            Console.WriteLine("No active object at " + path);
            return;
        }
        g.transform.position = new Vector3(x, y, 0);
        Rigidbody2D body = g.GetComponent<Rigidbody2D>();
        if (body != null)
        {
            body.velocity = Vector2.zero;
            body.angularVelocity = 0;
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
                // The method must take no parameters, or one string when an argument is given; any
                // other signature makes Invoke throw.
                method.Invoke(b, argument == null ? null : new object[] { argument });
                return;
            }
        }
        Console.WriteLine("No active " + parts[0]);
    }

    public static void PrintScreen()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + ", time scale " + Format(Time.timeScale));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            if (text.text != "")
            {
                Console.WriteLine("  " + Engine.PathOf(text.gameObject) + ": " + text.text);
            }
        }
        foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
        {
            Console.WriteLine("  " + Engine.PathOf(image.gameObject) + ": fill " + Format(image.fillAmount)
                + (image.sprite != null ? ", " + image.sprite.name : "") + " at x " + image.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture));
        }
        foreach (Rigidbody2D body in UnityEngine.Object.FindObjectsOfType<Rigidbody2D>())
        {
            float angle = body.transform.rotation.eulerAngles.z;
            Console.WriteLine("  " + Engine.PathOf(body.gameObject) + ": at " + body.position + ", velocity " + body.velocity
                + (angle != 0 ? ", angle " + Format(angle) : ""));
        }
        PrintParts<Animator>(a => a.Parameters.Count == 0 ? null : string.Join(", ", a.Parameters.Select(p => p.Key + " " + Format(p.Value))));
        PrintParts<AudioSource>(a => a.isPlaying ? "playing at pitch " + Format(a.pitch) : null);
        PrintParts<ParticleSystem>(p => p.emission.enabled ? "emitting, start size " + Format(p.startSize) : null);
        PrintParts<TrailRenderer>(t => "trail time " + Format(t.time));
    }

    /* One line an object: the descriptions of its parts of that kind, those that have one. */
    static void PrintParts<T>(Func<T, string> describe) where T : Component
    {
        // Parts of one object share a line joined by "; ", e.g. two playing AudioSources on one
        // voice set; describe runs twice for each part, once to filter and once to group.
        foreach (IGrouping<GameObject, string> line in UnityEngine.Object.FindObjectsOfType<T>()
            .Where(part => describe(part) != null).GroupBy(part => part.gameObject, describe))
        {
            Console.WriteLine("  " + Engine.PathOf(line.Key) + ": " + string.Join("; ", line));
        }
    }

    static string Format(object value)
    {
        // Floats get two decimals, so 1 prints as "1.00"; anything else prints lowercased, so a
        // true bool parameter shows as "true".
        return value is float f ? f.ToString("0.00", CultureInfo.InvariantCulture) : value.ToString().ToLowerInvariant();
    }
}
