using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as the player would. The engine is static, so tests run one at a
/// time; each starts with empty PlayerPrefs, kept in a temporary file.
/// </summary>
public abstract class Play
{
    static Play()
    {
        System.Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        System.Console.SetError(TextWriter.Null);
    }

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    protected static string Text(string name) => GameObject.Find(name)?.GetComponent<Text>().text;

    protected static bool Interactable(string name) => GameObject.Find(name).GetComponent<Button>().interactable;

    protected static SpiderBossController Spider => GameObject.FindGameObjectWithTag("Player").GetComponent<SpiderBossController>();

    /// <summary>The seconds the game lasts from the level's load: the time left plus the time gone.</summary>
    protected static float GameLength => Spider.timeLapse + Time.timeSinceLevelLoad;

    protected static GameObject[] Prey => Engine.Objects.Where(o => o.tag == "Prey" && o.activeInHierarchy).ToArray();

    /// <summary>Runs frames until an object fits, for at most a minute.</summary>
    protected static GameObject WaitFor(System.Func<GameObject, bool> fits)
    {
        for (int frame = 0; frame < 3600 && !Engine.Objects.Any(fits); frame++)
        {
            Engine.Frame();
        }
        return Engine.Objects.First(fits);
    }

    /// <summary>Runs frames until the game-over panel's Restart button shows.</summary>
    protected static void WaitForGameOver() => WaitFor(o => o.name == "RestartButton" && o.activeInHierarchy);

    /// <summary>Taps the screen where a world point shows.</summary>
    protected static void TapAt(Vector3 p) => Program.Tap(960 + (p.x + 7.8f) * 90, 540 + p.y * 90);

    /// <summary>Launches with the tutorial done, starts a game and waits for the spider to attack.</summary>
    protected static void StartGame(bool desktop = false)
    {
        PlayerPrefs.SetInt("tutorial", 1);
        Program.Launch(desktop);
        Run("wait 0.5", "click StartButton", "wait 2.1");
    }

    /// <summary>Stops the prey generators and takes their prey away.</summary>
    protected static PreyGenerator Quiet()
    {
        PreyGenerator generator = GameObject.Find("LeftGenerator").GetComponent<PreyGenerator>();
        GameObject.Find("RightGenerator").SetActive(false);
        generator.gameObject.SetActive(false);
        foreach (GameObject prey in Prey)
        {
            Object.Destroy(prey);
        }
        return generator;
    }

    /// <summary>Quiet, then a still prey from a generator's prefab at x, y.</summary>
    protected static GameObject Place(System.Func<PreyGenerator, GameObject> prefab, float x, float y = -4)
    {
        GameObject placed = (GameObject)Object.Instantiate(prefab(Quiet()), new Vector3(x, y), Quaternion.identity);
        placed.GetComponent<PreyBase>().speed = 0;
        return placed;
    }
}
