// The start: does the Unity player's part. It registers the scenes, loads the map and runs the
// player's commands, one a line, from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Starts the game and runs the typed commands that README.md lists.</summary>
public static class Game
{
    static bool registered;

    public static void Main()
    {
        Start();
        string line;
        while (!Host.HasQuit && (line = Console.ReadLine()) != null) Run(line);
        // The end of input quits as the quit command does.
        if (!Host.HasQuit) Application.Quit();
    }

    /// <summary>Loads the map (scene 0) and runs its first frames.</summary>
    public static void Start()
    {
        if (!registered) Scenes.Register();
        registered = true;
        Host.HasQuit = false;
        SceneManager.LoadScene(0);
        // The load happens at the end of the first frame; the second runs the scripts' Start.
        Host.Frame();
        Host.Frame();
    }

    /// <summary>Runs one command: tap NAME [N], drag NAME ONTO, key KEY, wait SECONDS, show [NAME], quit.</summary>
    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "tap":
                int n = 1;
                int nameWords = words.Length - 1;
                if (words.Length > 2 && int.TryParse(words[words.Length - 1], out n)) nameWords--;
                else n = 1;
                GameObject target = Named(string.Join(" ", words, 1, nameWords), n);
                if (target != null) Host.Tap(target);
                break;
            case "drag":
                GameObject item = Named(words[1], 1), onto = Named(words[2], 1);
                if (item != null && onto != null) Host.Drag(item, onto);
                break;
            case "key":
                Host.Key(Enum.Parse<KeyCode>(words[1]));
                break;
            case "wait":
                Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                string under = words.Length > 1 ? string.Join(" ", words, 1, words.Length - 1) : null;
                if (under == null || Named(under, 1) != null) Console.Write(Host.Show(under));
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    static GameObject Named(string name, int n)
    {
        GameObject found = Host.Find(name, n);
        if (found == null) Console.WriteLine("no active object " + name + (n > 1 ? " " + n : ""));
        return found;
    }
}
