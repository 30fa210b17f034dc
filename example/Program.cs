/*
 * Runs the game from standard input. The scene is built once from a data folder. Each command line
 * is then split into a verb and an argument and becomes fed input plus engine frames, or a text
 * dump of the screen. Buttons are looked up in the list that Scene fills while building, and a
 * press calls the stored action directly. The loop ends on quit, end of input or a quit request
 * from the game, and player prefs are saved before exit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads the scene, then runs frames of 0.02 s for typed commands, one a line:
/// tap X, press NAME, back, wait S, show, quit.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Sets the default thread culture to invariant, so number formatting and parsing elsewhere
        // don't follow the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // With no argument the data folder is "data" under the working directory. A given path is
        // made absolute first, because Scene.Load passes it on to EngineHost.Reset.
        Scene.Load(args.Length > 0 ? Path.GetFullPath(args[0]) : Path.Combine(Directory.GetCurrentDirectory(), "data"));
        string line;
        // The quit request is tested before reading, so a quit raised by the game ends the loop
        // without waiting for another line. A null from ReadLine (end of input) also ends it.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Execute(line);
        }
        // Unity writes PlayerPrefs when the application quits.
        PlayerPrefs.Save();
        return 0;
    }

    public static void Execute(string line)
    {
        // Splits at most in two: "wait 1 2" gives the verb "wait" and the argument "1 2", which
        // then fails to parse and prints the help. A blank line gives an empty array, so
        // FirstOrDefault below is null.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        // A verb whose argument doesn't parse as a float fails its when guard and falls to
        // default, so "tap abc" prints the help.
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            // Only x is taken; y and z are fed as zero, and one frame runs so the fed position is
            // processed.
            case "tap" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float x):
                EngineHost.FeedMouse(new Vector3(x, 0, 0));
                EngineHost.Frame();
                break;
            case "press":
                Press(argument);
                break;
            case "back":
                EngineHost.FeedKey(KeyCode.Escape);
                EngineHost.Frame();
                break;
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                // Advances the game by the given number of seconds instead of a single frame.
                EngineHost.Run(seconds);
                break;
            case "show":
                Console.Write(Show());
                break;
            default:
                Console.WriteLine("commands: tap X | press NAME | back | wait S | show | quit");
                break;
        }
    }

    /// <summary>Clicks the named button that is active in the hierarchy, within a frame.</summary>
    private static void Press(string name)
    {
        // Buttons holds pairs, so no match yields the default pair, whose Key is null. Several
        // canvases have a "Back" button, and only one inside an active canvas can match; if two
        // matched, the first built would win.
        var button = Scene.Buttons.FirstOrDefault(b => b.Key.name == name && b.Key.activeInHierarchy);
        if (button.Key == null)
        {
            Console.WriteLine("no active button " + name);
            return;
        }
        // A throwing handler is logged rather than propagated, so the command loop survives and
        // the frame below still runs.
        try
        {
            button.Value?.Invoke();
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
        EngineHost.Frame();
    }

    /// <summary>Each active canvas with its active texts and buttons, then what is in play, then the gold.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        // Lists canvases in the order Scene built them, skipping any that are inactive.
        foreach (GameObject canvas in Scene.Canvases.Where(c => c.activeInHierarchy))
        {
            screen.AppendLine(canvas.name);
            Describe(canvas.transform, "  ", screen);
        }
        foreach (string tag in new[] { "Bubble", "EffectBubble", "Arrow" })
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                // Positions are printed with two decimals and invariant digits, e.g. "RedBubble at
                // (1.25, 8.00)".
                screen.AppendLine(FormattableString.Invariant($"{go.name} at ({go.transform.position.x:0.00}, {go.transform.position.y:0.00})"));
            }
        }
        screen.AppendLine("gold " + DataStorage.GOLD);
        return screen.ToString();
    }

    /// <summary>
    /// Prints the subtree of the parent depth-first, two more spaces of indent per level. A
    /// registered button appears as "[name]", a Text adds ": text", an Image adds its sprite name,
    /// and a RectTransform adds its size rounded to whole numbers. For example, the coin label
    /// prints as "Coins: 250".
    /// </summary>
    private static void Describe(Transform parent, string indent, StringBuilder screen)
    {
        for (int i = 0; i < parent.childCount; ++i)
        {
            GameObject item = parent.GetChild(i).gameObject;
            // activeSelf is enough here: recursion only reaches children of active objects, and
            // the roots come from canvases active in the hierarchy. Skipping an object also hides
            // its whole subtree.
            if (!item.activeSelf)
            {
                continue;
            }
            string line = Scene.Buttons.Any(b => b.Key == item) ? "[" + item.name + "]" : item.name;
            Text text = item.GetComponent<Text>();
            Image image = item.GetComponent<Image>();
            RectTransform rect = item.GetComponent<RectTransform>();
            line += text != null ? ": " + text.text : "";
            line += image != null ? " (" + image.sprite.name + ")" : "";
            line += rect != null ? FormattableString.Invariant($" {rect.sizeDelta.x:0}x{rect.sizeDelta.y:0}") : "";
            screen.AppendLine(indent + line);
            Describe(item.transform, indent + "  ", screen);
        }
    }
}
