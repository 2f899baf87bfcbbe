// The host: does the engine's part that Unity would, registering the scenes, loading scene 0 and
// turning each command line into the player's input for the frames it takes.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        // Prefs persist in playerprefs.txt between launches, and Start also resets the engine and
        // loads scene 0 before any input is read.
        Game.Start("playerprefs.txt");
        // The engine seeds afresh at each launch; tests keep Game.Start's fixed seed.
        UnityEngine.Random.InitState((int)DateTime.UtcNow.Ticks);
        string line;
        while (!Engine.ended && (line = Console.ReadLine()) != null) Game.Run(line);
        if (!Engine.ended) Engine.Quit();
    }
}

public static class Game
{
    /// <summary>Starts a new run at scene 0 with the prefs kept in prefsFile (none: in memory).</summary>
    public static void Start(string prefsFile)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        SceneManager.scenes.Clear();
        SceneManager.scenes.AddRange(new Action[] { Scenes.Menu, Scenes.LevelSelect, Scenes.Level, Scenes.Story });
        Engine.Load(0);
    }

    static void Frames(int n)
    {
        // Stops early once the engine has ended, so frames asked for after a quit are not run.
        for (int i = 0; i < n && !Engine.ended; i++) Engine.Frame();
    }

    /// <summary>
    /// Presses at from, moves dx/10 further on each of ten frames, then releases at from + dx,
    /// which takes twelve frames in all; with dx = 200 the pointer moves 20 pixels a frame.
    /// </summary>
    static void Drag(Vector3 from, float dx)
    {
        Input.SetMouse(from, true);
        Frames(1);
        for (int i = 1; i <= 10; i++)
        {
            Input.SetMouse(from + new Vector3(dx * i / 10, 0, 0), true);
            Frames(1);
        }
        Input.SetMouse(from + new Vector3(dx, 0, 0), false);
        Frames(1);
    }

    /// <summary>Does what one command line says.</summary>
    public static void Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are comments and do nothing.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        GameObject o = w.Length > 1 ? Engine.Find(w[1]) : null;
        Vector3 center = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        switch (w[0])
        {
            // Seconds become frames at 30 a second, rounded, so wait 1.5 runs 45 frames.
            case "wait": Frames((int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 30)); return;
            // The swipe is centred on the screen: swipe left presses 100 pixels right of centre
            // and drags 200 to the left, and any other word swipes right the same way.
            case "swipe": Drag(center - new Vector3(w[1] == "left" ? -100 : 100, 0, 0), w[1] == "left" ? -200 : 200); return;
            case "key":
                // An unknown key name leaves the switch and is then tried as an object name.
                if (!Enum.TryParse(w[1], out KeyCode k)) break;
                Input.SetKey(k, true);
                Frames(1);
                Input.SetKey(k, false);
                Frames(1);
                return;
            case "prefs": Console.WriteLine(PlayerPrefs.Dump()); return;
            case "quit": Engine.Quit(); return;
        }
        if (o == null)
        {
            Console.WriteLine("no such object or command: " + line.Trim());
            return;
        }
        // Taps and drags start from the object's position as the main camera projects it onto the
        // screen.
        Vector3 point = Camera.main.WorldToScreenPoint(o.transform.position);
        switch (w[0])
        {
            case "tap":
                Input.SetMouse(point, true);
                Frames(1);
                Input.SetMouse(point, false);
                Frames(1);
                break;
            case "drag": Drag(point, float.Parse(w[2], CultureInfo.InvariantCulture)); break;
            case "send": o.SendMessage(w[2]); break;
            case "open": o.SetActive(true); break;
            case "close": o.SetActive(false); break;
            case "set": o.GetComponent<Slider>().value = float.Parse(w[2], CultureInfo.InvariantCulture); break;
            case "show": Console.WriteLine(o.ToString()); break;
            default: Console.WriteLine("no such command: " + w[0]); break;
        }
        if (Engine.quitRequested) Frames(1);
    }
}
