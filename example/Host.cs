// The start (see README.md): the example host runs the frames of the engine stand-in and plays the
// commands that README.md lists, one a line, printing one line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public static void Start()
    {
        // Load calls build, so the builder has to be set before the first Load.
        Engine.build = Scenes.Build;
        // Cleared so that Frames and Main do not stop at once after an earlier Application.Quit
        // set the flag.
        Engine.quit = false;
        // Scene 0 is the menu, as Scenes.Build chooses.
        Engine.Load(0);
    }

    public static bool Quit => Engine.quit;

    public static void Frames(int count)
    {
        // Each Frame advances 1/60 s. The loop ends early once a script has called
        // Application.Quit, so no later frames run.
        for (int i = 0; i < count && !Engine.quit; i++) Engine.Frame();
    }

    /// <summary>Runs one command; returns what is wrong with it, or the state after it.</summary>
    public static string Run(string command)
    {
        // Extra spaces are dropped and exactly two words are required. "key Space" runs, but "key"
        // or "wait 1 2" gives the error instead of the state.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string error = words.Length == 2 ? Do(words[0], words[1]) : "expected a command and one argument";
        // A null error means the command ran, so the status line follows the echoed command.
        return $"[{command.Trim()}] " + (error ?? Status());
    }

    static string Do(string verb, string argument)
    {
        switch (verb)
        {
            case "wait":
                if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
                    return "wait takes a number of seconds";
                // Each second becomes 60 frames, rounded. For example, 0.5 gives 30 frames, 0.01
                // gives 0.6 and so 1 frame, and 0 gives none.
                Frames((int)Math.Round(seconds * 60));
                return null;
            case "key":
                // Names are matched exactly, so "space" is refused while "Space" passes.
                if (!Enum.GetNames(typeof(KeyCode)).Contains(argument)) return "keys are Space, A, D, S and W";
                // The key is down for a single frame and cleared after it, since GetKeyDown only
                // compares against Input.key.
                Input.key = Enum.Parse<KeyCode>(argument);
                Frames(1);
                Input.key = null;
                return null;
            case "swipe":
                // The index picks the matching offset below. "none" has a zero offset, so the
                // touch starts and ends at one point.
                int at = Array.IndexOf(new[] { "up", "down", "left", "right", "none" }, argument);
                if (at < 0) return "swipes are up, down, left, right and none (a tap)";
                var start = new Vector2(400, 400);
                // Offsets are 150 from (400, 400): "up" ends at (400, 550) and "left" at (250,
                // 400).
                Vector2 end = start + new[] { new Vector2(0, 1), new Vector2(0, -1), new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, 0) }[at] * 150;
                // Each phase is held for exactly one frame, in the order Began, Moved, Ended, so a
                // swipe takes three frames.
                foreach (var (phase, position) in new[] { (TouchPhase.Began, start), (TouchPhase.Moved, end), (TouchPhase.Ended, end) })
                {
                    Input.touches = new[] { new Touch { phase = phase, position = position } };
                    Frames(1);
                }
                // Cleared so that later frames see a touchCount of 0.
                Input.touches = new Touch[0];
                return null;
            case "click":
                return Click(argument);
            default:
                return $"unknown command '{verb}': use wait, key, swipe or click";
        }
    }

    static string Click(string button)
    {
        if (Engine.scene == 0)
        {
            // The menu's manager comes from Scenes.Menu.
            manager menu = UnityEngine.Object.FindObjectsOfType<manager>().First();
            if (button == "play") menu.playClick();
            else if (button == "quit") menu.quitClick();
            else return "the menu has the buttons play and quit";
        }
        else
        {
            controller control = UnityEngine.Object.FindObjectsOfType<controller>().First();
            // Buttons are refused while the panel is missing or inactive, so a click works only
            // once the game-over panel is shown.
            if (control.panel?.activeSelf != true) return "the game-over panel is hidden";
            if (button == "play") control.playClick();
            else if (button == "back") control.backClick();
            else if (button == "quit") control.quitClick();
            else return "the game-over panel has the buttons play, back and quit";
        }
        // A frame runs after the click because Engine performs a requested scene load only at the
        // end of a frame. The load has then happened before the state is printed.
        Frames(1);
        return null;
    }

    /// <summary>Time, scene, speed, player, score label, damaged, panel, and live objects by name.</summary>
    public static string Status()
    {
        string line = $"t={Time.time:0.00} scene={Engine.scene}";
        controller control = UnityEngine.Object.FindObjectsOfType<controller>().FirstOrDefault();
        if (control != null)
        {
            // This expects an active object tagged Player whenever a controller exists, as
            // Scenes.Game makes both.
            Vector3 p = GameObject.FindGameObjectWithTag("Player").transform.position;
            // Shows the first Text under the panel in quotes, which is the FinalScore label in
            // Scenes.Game. A hidden or missing panel gives "off".
            string panel = control.panel?.activeSelf == true ? $"\"{control.panel.GetComponentInChildren<Text>().text}\"" : "off";
            line += $" speed={control.HorizontalSpeed:0.00} player=({p.x:0.00}, {p.y:0.00}, {p.z:0.00})"
                + $" label=\"{control.scoretxt?.text}\" damaged={control.damaged} panel={panel}";
        }
        // Only active root objects count, so the inactive Prefabs holder and its templates are
        // left out. Clones are grouped by name and sorted ordinally to keep the line stable, e.g.
        // "Coin(Clone)=3 Ground=1".
        var live = Engine.objects.Where(g => g.transform.parent == null && g.activeInHierarchy)
            .GroupBy(g => g.name).OrderBy(g => g.Key, StringComparer.Ordinal).Select(g => $"{g.Key}={g.Count()}");
        return line + " | " + string.Join(" ", live);
    }

    public static void Main()
    {
        // The invariant culture keeps decimal points in the printed numbers whatever the machine's
        // settings are.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // A fixed seed makes the random choices, and so each run of the same commands, repeatable.
        UnityEngine.Random.InitState(1);
        Start();
        Console.WriteLine(Status());
        string command;
        // Reading stops at the end of input or once a script has quit. Blank lines print nothing.
        while (!Engine.quit && (command = Console.ReadLine()) != null)
            if (command.Trim().Length > 0) Console.WriteLine(Run(command));
    }
}
