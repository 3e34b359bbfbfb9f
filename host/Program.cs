/*
 * Runs the game from a console, one command per input line, until a quit command, the end of input
 * or Application.Quit. Main starts the host, then hands each line to Host.Run. The commands wait,
 * key and swipe only advance frames or set Input for one frame. Commands that name an object
 * (click, press, release, set, call, touch) look it up among active objects and run in one
 * Engine.Frame, after that frame's Start calls. show prints the scene index and the active
 * objects, indented by depth, with what a player can see or hear of each.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Start must come before any Run: it clears the engine, reads the preferences file and
        // builds scene 0.
        Host.Start("prefs.txt");
        string line;
        // Engine.quitting is tested before reading, so once a script quits during a frame no
        // further line is read.
        while (!Engine.quitting && (line = Console.ReadLine()) != null && Host.Run(line))
        {
        }
    }
}

/// <summary>
/// Plays the engine's part: loads scene 0 and runs the frames and the player's commands.
/// </summary>
public static class Host
{
    /// <summary>Keeps PlayerPrefs in the file prefs (null: in memory) and loads scene 0.</summary>
    public static void Start(string prefs)
    {
        Engine.Reset();
        PlayerPrefs.Load(prefs);
        Scenes.Register();
        Engine.Load(0);
    }

    /// <summary>Runs one command; false on quit.</summary>
    public static bool Run(string line)
    {
        // Empty entries are dropped, so doubled spaces still give one word per token, and a blank
        // line runs no frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        switch (words[0])
        {
            case "quit":
                return false;
            case "wait":
                // Seconds become frames at 60 per second, rounded: "wait 0.5" runs 30 frames and
                // "wait 0.01" runs 1. Zero or a negative time runs none, and the loop stops early
                // if a script quits.
                for (int i = (int)Math.Round(Number(words[1]) * 60); i > 0 && !Engine.quitting; i--)
                    Engine.Frame();
                return true;
            case "show":
                // The name is the rest of the line, so a name with a space such as "Main Camera"
                // works; "show" alone lists every active object.
                Show(words.Length > 1 ? line.Substring(line.IndexOf(' ') + 1).Trim() : null);
                return true;
            case "key":
                // Only the word Escape sets the key; any other word still runs one frame with no
                // key, and the frame clears the flag at its end.
                Input.escape = words[1] == "Escape";
                Engine.Frame();
                return true;
            case "swipe":
                // A swipe takes two frames: the first has the button down at the first point, the
                // second has it up at the second point. The first frame's input clear drops the
                // down flag before the up frame.
                Input.mouseDown = true;
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Engine.Frame();
                Input.mouseUp = true;
                Input.mousePosition = new Vector3(Number(words[3]), Number(words[4]), 0);
                Engine.Frame();
                return true;
        }
        // Every other command needs an object name as its second word, found before the frame
        // among active objects only, so an inactive panel cannot be targeted.
        GameObject target = words.Length > 1 ? Find(words[1]) : null;
        if (target == null)
        {
            Console.WriteLine(words.Length > 1 ? "no " + words[1] : "unknown command " + words[0]);
            return true;
        }
        // Act runs inside the frame after Start calls and before FixedUpdate and Update, where
        // player input is handled.
        Engine.Frame(() => Act(words, target));
        return true;
    }

    // What a command does to its object, handled in a frame as the engine handles input.
    private static void Act(string[] words, GameObject target)
    {
        Press press = target.GetComponent<Press>();
        Image image = target.GetComponent<Image>();
        switch (words[0])
        {
            case "click":
            case "press":
            case "release":
                // click runs down then up in the same frame, press only down, and release only up.
                // An image with raycastTarget off blocks click and press but not release, so a
                // held control can still be let go. With no Image, as on a slider, the check is
                // skipped.
                if (press == null)
                    Console.WriteLine(words[1] + " is no control");
                else if (image != null && !image.raycastTarget && words[0] != "release")
                    Console.WriteLine(words[1] + " takes no clicks");
                else
                {
                    if (words[0] != "release" && press.down != null)
                        press.down();
                    if (words[0] != "press" && press.up != null)
                        press.up();
                }
                break;
            case "set":
                // The value is written directly, and then the control's change action, kept in
                // down, is called.
                target.GetComponent<Slider>().value = Number(words[2]);
                if (press.down != null)
                    press.down();
                break;
            case "call":
                // Send calls the named method on every script of the object and passes no
                // arguments.
                if (!Engine.Send(target, words[2]))
                    Console.WriteLine("no " + words[2] + " on " + words[1]);
                break;
            case "touch":
                // Touch sends trigger-enter or collision-enter to both objects, depending on their
                // colliders.
                GameObject other = Find(words[2]);
                if (other == null)
                    Console.WriteLine("no " + words[2]);
                else
                    Engine.Touch(target, other);
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    /// <summary>The first active object of that name.</summary>
    public static GameObject Find(string name)
    {
        // Objects come in Active order, depth first from the roots in creation order. In scene 1
        // every level cell has children named "Star0" and "level", so those names find Cell0's.
        foreach (GameObject gameObject in Engine.Active())
            if (gameObject.name == name)
                return gameObject;
        return null;
    }

    private static float Number(string text)
    {
        // The invariant culture makes "0.5" parse the same on any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static void Show(string name)
    {
        // The scene line is printed even when the name then isn't found.
        Console.WriteLine("scene " + Application.loadedLevel);
        GameObject top = name == null ? null : Find(name);
        if (name != null && top == null)
        {
            Console.WriteLine("no " + name);
            return;
        }
        // Depth counts from the object's root, not from top, so a listed subtree keeps its full
        // indentation.
        foreach (GameObject gameObject in Engine.Active())
            if (top == null || Under(gameObject, top))
                Console.WriteLine(new string(' ', 2 * Engine.Depth(gameObject)) + Describe(gameObject));
    }

    private static bool Under(GameObject gameObject, GameObject top)
    {
        // The walk starts at the object itself, so top is listed along with everything below it.
        for (Transform at = gameObject.transform; at != null; at = at.parent)
            if (at.gameObject == top)
                return true;
        return false;
    }

    // What a player sees or hears of an object.
    private static string Describe(GameObject gameObject)
    {
        // Position, rotation and scale are added only when they differ from the default. z is
        // ignored, so the camera at z = -10 shows no position.
        string text = gameObject.name;
        Vector3 position = gameObject.transform.position;
        if (position.x != 0 || position.y != 0)
            text += " at " + position;
        if (gameObject.transform.rotation.eulerAngles.z != 0)
            text += " turned " + Format(gameObject.transform.rotation.eulerAngles.z);
        Vector3 scale = gameObject.transform.localScale;
        if (scale.x != 1 || scale.y != 1)
            text += " scale " + (Vector2)scale;
        // Components are described in the order they were added.
        foreach (Component component in gameObject.GetComponents<Component>())
        {
            if (component is Text label)
                text += " \"" + label.text + "\"";
            else if (component is Image picture)
                text += " image " + Name(picture.sprite) + (picture.fillAmount < 1 ? " fill " + Format(picture.fillAmount) : string.Empty)
                    + (picture.raycastTarget ? string.Empty : " off");
            else if (component is Slider slider)
                text += " value " + Format(slider.value);
            else if (component is Animator animator)
            {
                if (animator.state != null)
                    text += " state " + animator.state;
                foreach (KeyValuePair<string, object> parameter in animator.values)
                    text += " " + parameter.Key + "=" + (parameter.Value is float number ? Format(number) : parameter.Value);
            }
            else if (component is AudioSource audio && audio.isPlaying)
                text += " plays " + Name(audio.clip) + " at " + Format(audio.volume);
            else if (component is SpriteRenderer sprite)
                text += " sprite " + Name(sprite.sprite) + (sprite.enabled ? string.Empty : " hidden")
                    + (sprite.color.a < 1 ? " alpha " + Format(sprite.color.a) : string.Empty);
        }
        return text;
    }

    private static string Name(UnityEngine.Object asset)
    {
        // A missing sprite or clip prints as "none".
        return asset == null ? "none" : asset.name;
    }

    private static string Format(float value)
    {
        // At most two decimals without trailing zeros: 0.5 gives "0.5", 1 gives "1", 0.333 gives
        // "0.33".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
