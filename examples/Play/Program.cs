/*
 * Drives the game without a player at the screen. Main registers the scenes, loads the first one
 * and advances it by one frame time, then feeds each input line to Run. Run maps the first word to
 * one Engine call, an axis set on TouchControlsKit.InputManager, a PlayerPrefs write or a
 * printout. Run returns false only for quit, which calls ApplicationQuit itself and leaves Main
 * before Main's own call, so quitting happens once whether the input says quit or simply ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: does the engine's part for the game's scripts. It registers the scene builders, loads
/// "Menus", then reads commands from standard input, one a line, and prints every log line:
///   wait S | tap PATH MESSAGE | key KEY down|up | axis CONTROL AXIS VALUE | pref KEY VALUE |
///   show PATH | prefs | pause | resume | quit
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Menus");
        // Advances by one frame time before reading input, so the loaded scene has already run
        // once when the first command arrives.
        Engine.Run(Engine.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped and are not echoed.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            // Echoing each command with "> " lets its output be read next to the log lines it
            // caused.
            Console.WriteLine("> " + line);
            // The line is trimmed and not empty here, so words always has a first element. Words
            // past those a command reads are ignored, so a tap message is only its first word.
            if (!Run(line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)))
            {
                return;
            }
        }
        Engine.ApplicationQuit();
    }

    static bool Run(string[] words)
    {
        try
        {
            // A missing argument throws IndexOutOfRangeException, a bad number throws
            // FormatException and an unknown key name makes Enum.Parse throw ArgumentException.
            // The filter turns only these into "bad command"; any other exception ends the
            // program.
            switch (words[0])
            {
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "tap":
                    // Engine.Tap returns null when the tap went through, else the reason it was
                    // refused.
                    string refused = Engine.Tap(words[1], words[2]);
                    if (refused != null)
                    {
                        Console.WriteLine("tap refused: " + refused);
                    }
                    break;
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                    // Any word other than "down", such as "up" or "press", releases the key.
                    if (words[2] == "down")
                    {
                        Engine.KeyDown(key);
                    }
                    else
                    {
                        Engine.KeyUp(key);
                    }
                    break;
                case "axis":
                    TouchControlsKit.InputManager.SetAxis(words[1], words[2], Number(words[3]));
                    break;
                case "pref":
                    SetPref(words[1], words[2]);
                    break;
                case "show":
                    Show(words[1]);
                    break;
                case "prefs":
                    foreach (KeyValuePair<string, object> pref in Engine.SavedPrefs())
                    {
                        // Invariant formatting prints a float as 0.5 on every machine.
                        Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                    }
                    break;
                case "pause":
                    Engine.ApplicationPause(true);
                    break;
                case "resume":
                    Engine.ApplicationPause(false);
                    break;
                case "quit":
                    Engine.ApplicationQuit();
                    return false;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine("bad command: " + string.Join(" ", words));
        }
        return true;
    }

    static float Number(string text)
    {
        // Invariant culture makes "0.5" parse the same whatever the machine's locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A whole number is saved as an int, another number as a float, else as a string.
    /// </summary>
    static void SetPref(string key, string value)
    {
        int whole;
        float number;
        // The int test must come first. "3" is saved as int 3, "3.5" fails it and becomes float
        // 3.5, and "3000000000" overflows int and is saved as a float.
        if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
        {
            PlayerPrefs.SetInt(key, whole);
        }
        else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            PlayerPrefs.SetFloat(key, number);
        }
        else
        {
            PlayerPrefs.SetString(key, value);
        }
    }

    static void Show(string path)
    {
        GameObject go = Engine.Find(path);
        // Engine.Find returns null when no object matches the path.
        if (go == null)
        {
            Console.WriteLine("no object " + path);
            return;
        }
        TextMesh text = go.GetComponent<TextMesh>();
        // activeInHierarchy reports inactive when the object or any of its parents is inactive.
        // The text part is printed only for objects that carry a TextMesh.
        Console.WriteLine(path + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + go.transform.position
            + (text != null ? " text \"" + text.text + "\"" : string.Empty));
    }
}
