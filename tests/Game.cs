using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts a test from the example scene, on a profile file of its own and with Random's seed set.
static class Game
{
    /// <summary>
    /// Each Load gets a new file named with a GUID, so no test reads a profile that another test
    /// saved.
    /// </summary>
    public static string PrefsFile;
    static structProFileData s_Defaults;

    public static void Load(int seed = 1)
    {
        PrefsFile = Path.Combine(Path.GetTempPath(), "rabbit-prefs-" + Guid.NewGuid() + ".txt");
        Restart(seed);
    }

    // A new start of the program on the same profile file; the first one in this process makes the defaults.
    public static void Restart(int seed = 1)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", PrefsFile);
        Engine.Reset();
        // strPlayerData is null only before the first capture, because the field starts as the
        // struct's default.
        if (s_Defaults.strPlayerData == null)
        {
            s_Defaults = ProFile.str_ProFileData;
            // Copying the struct copies only the array's reference, so the array is cloned;
            // otherwise a test's changes to player data would reach the defaults.
            s_Defaults.strPlayerData = (structPlayerData[])s_Defaults.strPlayerData.Clone();
        }
        else
        {
            // The profile as a new process holds it before it reads PlayerPrefs.
            ProFile.str_ProFileData = s_Defaults;
            // Cloned again so that this test's changes stay out of the kept defaults.
            ProFile.str_ProFileData.strPlayerData = (structPlayerData[])s_Defaults.strPlayerData.Clone();
            ProFile.LoadProFile();
        }
        // The seed is set just before the scene loads, so every run draws the same random numbers
        // from the first frame on.
        UnityEngine.Random.seed = seed;
        GameScene.Load();
    }

    // Tap to Play, and close the help of a first start.
    public static void Play(string button = "ButtonPlay")
    {
        GameScene.Click(button);
        if (GameScene.Find("PanelHelp").activeSelf)
            GameScene.Click("ButtonCloseHelp");
        Engine.Step(GameScene.FrameTime);
    }

    public static GameParameter Param { get { return GameParameter.instace; } }

    public static Rabbit_Cell[] Rabbits
    {
        get { return EnvironManager.instace.m_CrazyRabbit.Select(r => r.GetComponent<Rabbit_Cell>()).ToArray(); }
    }

    public static HidingObstacle[] Doors
    {
        get { return EnvironManager.instace.m_CurentLevelContent.m_RabbitPositionList.Where(p => p.m_HidingObstacle != null).Select(p => p.m_HidingObstacle).ToArray(); }
    }

    public static string Label(string name)
    {
        return GameScene.Get<UILabel>(name).text;
    }

    public static bool Shown(string name)
    {
        return GameScene.Find(name).activeSelf;
    }

    public static bool Played(enumSoundType sound)
    {
        return AudioSource.playedAtPoint.Any(p => p.Key.name == sound.ToString());
    }

    public static bool WaitUntil(Func<bool> condition, float seconds)
    {
        // The condition is checked before each frame and once more at the end; false means it
        // never held within the given seconds.
        for (float time = 0f; time < seconds; time += GameScene.FrameTime)
        {
            if (condition())
                return true;
            Engine.Step(GameScene.FrameTime);
        }
        return condition();
    }

    // Taps the rabbits still standing, through their doors while these are shut, until none is left.
    public static void KillAll()
    {
        WaitUntil(() =>
        {
            Rabbit_Cell rabbit = Rabbits.FirstOrDefault(r => r.collider.enabled);
            if (rabbit != null)
            {
                HidingObstacle door = rabbit.m_HidingObstacle;
                // A tap on a rabbit behind a shut door only hits the door, so the door is tapped
                // until its collider goes off.
                GameScene.Tap(door != null && door.collider.enabled ? door.gameObject : rabbit.gameObject);
            }
            // The 60 s cap stops a stuck level from looping forever; the result is not checked.
            return Param.iNumRabbitOnTheLevel < 1;
        }, 60f);
    }

    public static string Pref(string key)
    {
        // Each line of the file is key, tab, value; First throws if the key was never saved.
        return File.ReadAllLines(PrefsFile).First(line => line.StartsWith(key + "\t")).Split('\t')[1];
    }
}
