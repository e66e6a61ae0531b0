using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the host's part: starts the game as Unity's player would, with GameScene loaded at time
/// 0, then reads one command a line from standard input as the player's input, runs the frames
/// and prints the screen. Ends at the end of the input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Launch(args.Contains("--desktop"), args.Contains("--android"));
        string line;
        while ((line = System.Console.ReadLine()) != null)
        {
            System.Console.Write(Run(line));
        }
    }

    public static void Launch(bool desktop = false, bool android = false)
    {
        Scenes.Desktop = desktop;
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Engine.Boot(Scenes.BuildOrder);
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return "";
                case "wait": Wait(Number(1)); return "";
                case "click": return Click(words[1]);
                case "tap": Tap(Number(1), Number(2)); return "";
                case "key": return Key(words[1], 0);
                case "hold": return Key(words[1], Number(2));
                case "tilt": Input.acceleration = new Vector3(Number(1), 0); return "";
                case "swipe": Swipe(Number(1), Number(2), Number(3), Number(4)); return "";
                case "show": return Show();
            }
        }
        catch (System.Exception e) when (e is System.IndexOutOfRangeException || e is System.FormatException)
        {
        }
        return "can't read: " + line + " (wait S, click NAME, tap X Y, key K, hold K S, tilt X, swipe X1 Y1 X2 Y2, show)\n";
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 60); i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>Presses the active button NAME for a frame, after the pending Starts as in Unity.</summary>
    public static string Click(string name)
    {
        Engine.StartPending();
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null)
        {
            return "no active button " + name + "\n";
        }
        if (!button.interactable)
        {
            return name + " is not interactable\n";
        }
        button.onClick.Invoke();
        Engine.Frame();
        return "";
    }

    /// <summary>Touches the screen at pixel x, y for one frame: the mouse goes down there.</summary>
    public static void Tap(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y);
        Input.mouseDown = true;
        Engine.Frame();
    }

    /// <summary>Presses key K for a frame, or holds it for the given seconds.</summary>
    public static string Key(string name, float seconds)
    {
        if (!System.Enum.TryParse(name, out KeyCode key))
        {
            return "unknown key " + name + "\n";
        }
        Input.down.Add(key);
        Input.held.Add(key);
        Wait(System.Math.Max(seconds, 1 / 60f));
        Input.held.Remove(key);
        return "";
    }

    /// <summary>Drags a finger from x1, y1 to x2, y2 over four frames.</summary>
    public static void Swipe(float x1, float y1, float x2, float y2)
    {
        foreach ((TouchPhase phase, float x, float y) in new[] {
            (TouchPhase.Began, x1, y1), (TouchPhase.Moved, x1, y1), (TouchPhase.Moved, x2, y2), (TouchPhase.Ended, x2, y2) })
        {
            Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };
            Engine.Frame();
        }
        Input.touches = new Touch[0];
    }

    /// <summary>The screen: texts, buttons, what is drawn and where, and what plays.</summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder($"{Engine.SceneName} at {Time.time:0.00} s\n");
        GameObject[] active = Engine.Objects.Where(o => o.activeInHierarchy).ToArray();
        foreach (GameObject go in active.Where(o => o.GetComponent<Text>()?.enabled == true))
        {
            screen.Append($"  {go.name}: \"{go.GetComponent<Text>().text}\"\n");
        }
        foreach (GameObject go in active.Where(o => o.GetComponent<Button>() != null))
        {
            screen.Append($"  [{go.name}]{(go.GetComponent<Button>().interactable ? "" : " not interactable")}\n");
        }
        foreach (GameObject go in active.Where(o => o.GetComponent<Renderer>()?.enabled == true))
        {
            screen.Append($"  {go.name} at {(Vector2)go.transform.position}\n");
        }
        foreach (GameObject go in active.Where(o => o.GetComponent<AudioSource>()?.isPlaying == true))
        {
            screen.Append($"  {go.name} plays {go.GetComponent<AudioSource>().clip.name}\n");
        }
        return screen.ToString();
    }
}
