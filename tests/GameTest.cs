using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the engine is one per process, as Unity's is
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts the program as play/ does, on an empty save of its own
public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        // Only the file's name is kept: with the file removed, the first read finds no save, as on
        // a first run.
        File.Delete(prefs);
        // Set before Boot, so that all the program saves or loads goes to this test's own file.
        PlayerPrefs.File = prefs;
        Game.Boot();
    }

    public void Dispose() => File.Delete(prefs);

    protected static string Run(string command) => Game.Run(command);

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static string Text(string name) => Get<Text>(name).text;

    protected static int Coins => PlayerPrefs.GetInt("coin");

    // two blows of the first tool, the second after the enemy's 0.2 s guard
    protected static void Kill(string enemyName)
    {
        Run("hit wq1(Clone) " + enemyName);
        Run("wait 0.5");
        Run("hit wq1(Clone) " + enemyName);
    }
}
