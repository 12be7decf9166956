using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: opens "MainMenu", then runs the frames that each input line asks for and prints what
/// the screen shows and what the speakers played.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Scenes.Open();
        Console.Write(Run(1, new HashSet<KeyCode>(), false));
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
            Console.Write(Line(line));
    }

    /// <summary>
    /// Runs one line: "[N] [KEY ...] [fire] [mouse X Y]" holds the keys and the left button for N
    /// frames, pressed on the first; "press NAME" and "hover NAME" act on a shown button and run a
    /// frame. Returns what the screen shows after it.
    /// </summary>
    public static string Line(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 1 && (words[0] == "press" || words[0] == "hover"))
        {
            string name = string.Join(" ", words.Skip(1));
            GameObject button = Engine.Shown().FirstOrDefault(o => o.name == name && o.GetComponent<Button>() != null);
            if (button == null)
                return $"no button \"{name}\" is shown\n";
            if (words[0] == "hover")
                button.GetComponent<ButtonSoundEffecs>().Highlighted();
            else
            {
                button.GetComponent<ButtonSoundEffecs>().Pressed();
                button.GetComponent<Button>().onClick();
            }
            return Run(1, new HashSet<KeyCode>(), false);
        }
        int frames = 1;
        var keys = new HashSet<KeyCode>();
        bool fire = false;
        for (int i = 0; i < words.Length; i++)
        {
            if (i == 0 && int.TryParse(words[i], out int count))
                frames = count;
            else if (words[i] == "fire")
                fire = true;
            else if (words[i] == "mouse" && i + 2 < words.Length
                && float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[i + 2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            {
                Input.mousePosition = new Vector3(x, y);
                i += 2;
            }
            else if (char.IsLetter(words[i][0])
                && (Enum.TryParse(words[i], true, out KeyCode key) || Enum.TryParse(words[i] + "Arrow", true, out key)))
                keys.Add(key);
            else
                return $"unknown input \"{words[i]}\"\n";
        }
        return Run(frames, keys, fire);
    }

    static string Run(int frames, HashSet<KeyCode> keys, bool fire)
    {
        for (int frame = 0; frame < frames && !Application.quitting; frame++)
        {
            Input.held.Clear();
            Input.held.UnionWith(keys);
            Input.pressed.Clear();
            if (frame == 0)
                Input.pressed.UnionWith(keys);
            Input.buttonHeld = fire;
            Input.buttonPressed = fire && frame == 0;
            Engine.Frame();
        }
        Input.held.Clear();
        Input.pressed.Clear();
        Input.buttonHeld = Input.buttonPressed = false;
        return Show();
    }

    /// <summary>
    /// The time and scene; each sound started since the last call; the shown texts, icons, panels and
    /// buttons; each drawn object with its position, facing and animation state.
    /// </summary>
    static string Show()
    {
        var screen = new StringBuilder($"t={Number(Engine.now)}s scene {Engine.scene}\n");
        foreach (var (clip, volume) in AudioSource.played)
            screen.Append($"sound {clip} at volume {Number(volume)}\n");
        AudioSource.played.Clear();
        foreach (GameObject shown in Engine.Shown())
        {
            Vector3 at = shown.transform.position, up = shown.transform.up;
            if (shown.GetComponent<Text>() is Text text)
                screen.Append($"text {shown.name}: \"{text.text}\"\n");
            else if (shown.GetComponent<Button>() != null)
                screen.Append($"button {shown.name}\n");
            else if (shown.GetComponent<Image>() != null)
                screen.Append(shown.transform.children.Count > 0 ? $"panel {shown.name}\n" : $"icon {shown.name}\n");
            else if (shown.GetComponent<Camera>() != null)
                screen.Append($"camera at ({Number(at.x)}, {Number(at.y)}){Animation(shown)}\n");
            else if (shown.GetComponent<SpriteRenderer>() != null)
                screen.Append($"{shown.name} at ({Number(at.x)}, {Number(at.y)}) facing ({Number(up.x)}, {Number(up.y)}){Animation(shown)}\n");
        }
        return screen.ToString();
    }

    /// <summary>The animator's bools that are set and the triggers since the last call.</summary>
    static string Animation(GameObject shown)
    {
        if (!(shown.GetComponent<Animator>() is Animator animator))
            return "";
        string[] state = animator.bools.Where(b => b.Value).Select(b => b.Key).Concat(animator.triggers).ToArray();
        animator.triggers.Clear();
        return state.Length == 0 ? "" : $" [{string.Join(", ", state)}]";
    }

    static string Number(double value) => (Math.Round(value, 2) + 0.0).ToString("0.00", CultureInfo.InvariantCulture);
}
