// The host: it plays the engine's part. It registers the scenes, opens the game on the menu and
// runs the typed commands, one a line, each for at least one frame (50 a second).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        // Reading stops at end of input, or as soon as the game has called Application.Quit, even
        // if lines are left.
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>Loads the first scene and runs frames until the menu is open.</summary>
    public static void Start()
    {
        // With the invariant culture, float.Parse reads "0.5" the same on any machine locale, and
        // numbers print with a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Add();
        // Scene 0 is Splash, whose MainController asks for MainMenu by name. Scenes.Add registers
        // MainMenu second, so the loop ends once that load has run.
        Application.LoadLevel(0);
        do
        {
            Engine.Frame();
        } while (Application.loadedLevel != 1);
    }

    public static void Execute(string line)
    {
        // Runs of spaces count as one, so "press  10 20" still gives three words; a blank line
        // does nothing and runs no frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        // Every known command runs at least one frame, so input set by tap, key, press or release
        // reaches that frame's scripts before it is cleared.
        int frames = 1;
        switch (words[0])
        {
            case "click":
                Click(words[1]);
                break;
            case "tap":
                Engine.Tap();
                break;
            case "key":
                Engine.Key(Enum.Parse<KeyCode>(words[1]));
                break;
            case "press":
                Engine.Press(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "drag":
                Engine.Drag(float.Parse(words[1]), float.Parse(words[2]));
                break;
            case "release":
                Engine.Release();
                break;
            case "wait":
                // Seconds become frames at 50 a second. For example, wait 1 gives 1 / 0.02 = 50
                // frames, while wait 0.01 gives 0.5, which Math.Round takes to 0 and Math.Max
                // raises to 1.
                frames = Math.Max(1, (int)Math.Round(float.Parse(words[1]) / Engine.FrameTime));
                break;
            case "show":
                Show();
                break;
            // An unknown word prints a message and returns before the frame loop, so no game time
            // passes.
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        for (int i = 0; i < frames && !Engine.Quitting; i++)
        {
            Engine.Frame();
        }
    }

    static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        // A missing object and an object without a Button give the same message, and a disabled
        // button's listeners are not run.
        Button button = target == null ? null : target.GetComponent<Button>();
        if (button == null)
            Console.WriteLine("no button " + name);
        else if (!button.enabled)
            Console.WriteLine("button " + name + " is disabled");
        else
            button.onClick.Invoke();
    }

    /// <summary>Prints each active text, text mesh and button, and each shown sprite and image.</summary>
    static void Show()
    {
        foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            // Texts that are disabled or empty are left out, and component types not named here
            // print nothing.
            if (c is Text text && text.enabled && text.text != "")
                Console.WriteLine("text " + c.name + ": " + text.text + Tint(text.color));
            else if (c is TextMesh mesh)
                Console.WriteLine("mesh " + c.name + ": " + mesh.text + " at " + c.transform.position + Tint(mesh.color));
            else if (c is Button button)
                Console.WriteLine("button " + c.name + (button.image.sprite == null ? "" : " [" + button.image.sprite.name + "]") + (button.enabled ? "" : " disabled"));
            else if (c is SpriteRenderer sprite && sprite.enabled && sprite.sprite != null && sprite.color.a > 0)
                Console.WriteLine("sprite " + c.name + " [" + sprite.sprite.name + "] at " + c.transform.position);
            else if (c is Image image && image.enabled && image.sprite != null && c.GetComponent<Button>() == null)
                Console.WriteLine("image " + c.name + " [" + image.sprite.name + "] at " + c.transform.position);
        }
    }

    static string Tint(Color c)
    {
        // Opaque white prints nothing extra; any other colour, half-transparent white for example,
        // is appended.
        return c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : " " + c;
    }
}
