/*
 * Runs the game without a window and takes its commands from standard input. Main builds the
 * Splash scene, prints "ready" and passes each input line to Run until input ends or "quit"
 * arrives. Run parses a command and acts through Engine and Input, moving time forward with
 * Engine.Frame. Frames turns seconds into a count of frames, Active finds a named component that
 * is active, and Show prints the visible interface. The "hold", "wait" and "key" commands leave
 * Input with nothing held when they return, so the next command starts from no input.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. Loads Splash, then reads commands from standard input, one a line.
/// </summary>
public static class Program
{
    /// <summary>
    /// Start must run before the loop so that "ready" is printed only once a scene exists and its
    /// first frame has run.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine("ready");
        string line;
        while ((line = Console.ReadLine()) != null && Run(line)) { }
    }

    /// <summary>Resets the engine, registers the scenes, loads Splash and runs a frame.</summary>
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        Engine.LoadFirstScene("Splash");
        Engine.Frame();
    }

    /// <summary>Runs one command; false at quit.</summary>
    public static bool Run(string line)
    {
        // Anything after '#' is dropped as a comment. The split stops at three parts so the third
        // part keeps its spaces: "type Form hello world # note" gives "type", "Form" and "hello
        // world".
        var words = line.Split('#')[0].Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        var argument = words.Length > 1 ? words[1] : "";
        // A blank or comment-only line leaves no words, so FirstOrDefault gives null and the null
        // case does nothing.
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "quit":
                return false;
            case "click":
                var button = Active<Button>(argument);
                if (button == null)
                {
                    Console.WriteLine("no active button " + argument);
                    break;
                }
                // If a listener throws, the exception is reported through Engine and the command
                // loop keeps running.
                try
                {
                    button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
                // The count of loaded scenes is read before the frame so the check below can see
                // whether this click loaded a scene.
                var loaded = Engine.ScenesLoaded;
                Engine.Frame();
                // A scene the click loaded gets the frame that starts its objects.
                if (Engine.ScenesLoaded != loaded) Engine.Frame();
                break;
            case "type":
                var field = Active<InputField>(argument);
                if (field == null) Console.WriteLine("no active field " + argument);
                else field.text = words.Length > 2 ? words[2] : "";
                break;
            case "hold":
                var width = Screen.width;
                // Touches are at y 100 and at a quarter or three quarters of the screen width, one
                // point for each half. With a width of 800, "left" touches x 200, "right" touches
                // x 600, and any other word touches both.
                var touches = argument == "left" ? new[] { new Vector2(width / 4f, 100) }
                    : argument == "right" ? new[] { new Vector2(width * 3 / 4f, 100) }
                    : new[] { new Vector2(width / 4f, 100), new Vector2(width * 3 / 4f, 100) };
                // If no duration is given, "0" is used, which runs no frames and only sets and
                // clears the touches.
                Frames(words.Length > 2 ? words[2] : "0", touches);
                break;
            case "key":
                if (!Enum.TryParse<KeyCode>(argument, out var key))
                {
                    Console.WriteLine("no key " + argument);
                    break;
                }
                // The key goes in Set's second argument for one frame, then in its third argument
                // for the next frame, then it is cleared.
                Input.Set(new Vector2[0], key, null);
                Engine.Frame();
                Input.Set(new Vector2[0], null, key);
                Engine.Frame();
                Input.Set(new Vector2[0], null, null);
                break;
            case "wait":
                Frames(argument, new Vector2[0]);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + " (click, type, hold, key, wait, show, quit)");
                break;
        }
        return true;
    }

    static void Frames(string seconds, Vector2[] touches)
    {
        Input.Set(touches, null, null);
        // The frame count is seconds divided by Engine.Step, rounded. If the step were 0.02, "1.5"
        // would run 75 frames. Parsing uses the invariant culture so "0.5" reads the same in any
        // locale. Text that is not a number throws FormatException out of Run.
        for (int i = (int)Math.Round(double.Parse(seconds, System.Globalization.CultureInfo.InvariantCulture) / Engine.Step); i > 0; i--) Engine.Frame();
        Input.Set(new Vector2[0], null, null);
    }

    /// <summary>
    /// Objects with the right name but without a T are skipped, so a same-named object without that
    /// component cannot hide the one asked for.
    /// </summary>
    static T Active<T>(string name) where T : Component =>
        Engine.Objects.Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    static void Show()
    {
        Console.WriteLine("Scene: " + Engine.SceneName);
        var live = Engine.Objects.Where(g => g.activeInHierarchy).ToList();
        var texts = live.Select(g => g.GetComponent<Text>()).Where(t => t != null).ToList();
        foreach (var text in texts)
        {
            // A name that stands more than once, like a bonus's Amount, is shown with its parent's.
            var name = text.gameObject.name;
            // For example, each bonus has a label named "Amount" under its Buy button, so they
            // print as "BuyMagnet/Amount", "BuyShield/Amount" and so on.
            if (texts.Count(t => t.gameObject.name == name) > 1) name = text.transform.parent.gameObject.name + "/" + name;
            // Rich-text tags are stripped and line breaks become spaces so each label prints on
            // one line; red text is marked.
            Console.WriteLine(name + ": " + Regex.Replace(text.text, "<[^>]*>", "").Replace("\n", " ") + (text.color.Equals(Color.red) ? " (red)" : ""));
        }
        foreach (var g in live.Where(g => g.GetComponent<Button>() != null)) Console.WriteLine("[" + g.name + "]");
        foreach (var input in live.Select(g => g.GetComponent<InputField>()).Where(f => f != null)) Console.WriteLine(input.gameObject.name + " field: " + input.text);
        // The FPS line shows the last label drawn through GUI, and only while an FPSDisplay
        // exists.
        if (UnityEngine.Object.FindObjectOfType<FPSDisplay>() != null && GUI.lastLabel != null) Console.WriteLine("FPS: " + GUI.lastLabel);
        // The Count check keeps the code from indexing an empty ship list before the items have
        // registered.
        if (Engine.SceneName == "ShipSelectionScene" && ShipSelection.instance != null && ShipSelection.instance.ShipItemList.Count > 0)
            Console.WriteLine("Selected ship: " + ShipSelection.instance.ShipItemList[ShipSelection.instance.SelectedShipIndex].Name);
        if (Player.instance != null) Console.WriteLine("Ship: health " + Player.instance.CurrentHealth + "/" + Player.instance.MaxHealth);
    }
}
