using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the start's own scene through typed commands, on cleared PlayerPrefs, and reads
/// the screen, the prefs and what was printed; the scene is unloaded after it.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected const string MONEY = "bank_currency_ammount0";
    private readonly StringWriter m_output = new StringWriter();
    private readonly TextWriter m_console = Console.Out;

    protected GameTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tests_playerprefs.txt");
        PlayerPrefs.DeleteAll();
        Console.SetOut(m_output);
    }

    public void Dispose()
    {
        Engine.Unload();
        Console.SetOut(m_console);
    }

    /// <summary>
    /// Starts the game as the start does, with the tutorials done unless told otherwise.
    /// </summary>
    protected void Launch(bool tutorialsDone = true, int money = 0, int rodLevel = 1)
    {
        foreach (string key in tutorialsDone ? new[] { "rod_tut", "rod_tut2", "upgrad_tut" } : new string[0])
        {
            PlayerPrefs.SetInt(key, 1);
        }
        PlayerPrefs.SetInt(MONEY, money);
        PlayerPrefs.SetInt("Rod_level", rodLevel);
        Scene.Build();
        Engine.Frame(1f / 60f);
    }

    protected void Relaunch(bool tutorialsDone = true, int money = 0, int rodLevel = 1)
    {
        Engine.Unload();
        PlayerPrefs.DeleteAll();
        Launch(tutorialsDone, money, rodLevel);
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    protected string Do(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, command => Host.Execute(command)));
    }

    protected string Capture(Action action)
    {
        int start = m_output.ToString().Length;
        action();
        return m_output.ToString().Substring(start);
    }

    /// <summary>
    /// A cast of a level 1 rod stopped in the green area each time, up to the catch.
    /// </summary>
    protected void Cast()
    {
        Do("tap", "wait 1.7", "tap", "wait 2.1", "tap", "wait 3.1");
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.LastOrDefault(o => o.activeInHierarchy && (o.name == name || o.name == name + "(Clone)"));
    }

    protected static string TextOf(string name)
    {
        return Find(name)?.GetComponent<Text>().text;
    }

    protected static T[] All<T>()
    {
        return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    protected static float[] ReelFills()
    {
        return Engine.Objects.Where(o => o.name == "Reel(Clone)").Select(o => o.GetComponent<ReelLevel>()).Select(r => r.GetCurrentValue()).ToArray();
    }

    protected static void ResetSlowDeviceCheck()
    {
        typeof(SlowDeviceCheck).GetField("s_deviceType", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -2);
        typeof(SlowDeviceCheck).GetField("s_deltaTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        typeof(SlowDeviceCheck).GetField("s_avgFPS", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
    }
}
