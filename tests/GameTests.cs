/*
 * Base fixture for the xUnit tests. Its constructor resets the shared static state and starts the
 * game. Run feeds text commands to Game.Command one by one, and Printed captures the console
 * output of those commands. The other helpers drive the game to the menu or to gameplay. Parallel
 * runs are switched off because every test shares these statics, PlayerPrefs and Console.
 */
using System;
using System.IO;
using Billing;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test is a new run of the example, with PlayerPrefs in memory only.</summary>
public abstract class GameTests
{
    /// <summary>
    /// Resetting before Game.Start means each test begins at the splash with cleared prefs, gun 1
    /// selected and purchases unpaid.
    /// </summary>
    protected GameTests()
    {
        PlayerPrefs.DeleteAll();
        mainmenucontroller.finalSelectedGun = 1;
        Store.answerPaid = false;
        Game.Start();
    }

    protected static string Run(params string[] commands)
    {
        string screen = "";
        // Only the screen after the last command is kept, so no commands gives "".
        foreach (var command in commands) screen = Game.Command(command);
        return screen;
    }

    /// <summary>What the game printed (logs, ads, sounds) while the commands ran.</summary>
    protected static string Printed(params string[] commands)
    {
        var output = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run(commands);
        }
        finally
        {
            // Restoring in finally keeps a failing command from leaving the console redirected for
            // later tests.
            Console.SetOut(output);
        }
        return printed.ToString();
    }

    protected static GameObject Find(string path) => GameObject.Find(path);

    protected static T Get<T>(string path) => GameObject.Find(path).GetComponent<T>();

    /// <summary>
    /// Waiting 2.1 seconds outlasts the two-second splash before "mplay" is clicked.
    /// </summary>
    protected static void ToMenu() => Run("wait 2.1", "mplay");

    protected static void ToGameplay() => Run("wait 2.1", "mplay", "play", "Levels/1");

    protected static void ReloadGameplay()
    {
        SceneManager.LoadScene("gameplay");
        // A short wait lets the reloaded scene start its objects before the test reads them.
        Run("wait 0.02");
    }
}
