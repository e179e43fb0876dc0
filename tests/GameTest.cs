using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on the map from clean PlayerPrefs, keeping what the game prints.</summary>
public abstract class GameTest : IDisposable
{
    readonly StringWriter output = new StringWriter(), errors = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Console.SetError(errors);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Game.Start();
    }

    /// <summary>No script may have thrown.</summary>
    public void Dispose() => Assert.Equal("", errors.ToString());

    protected string Printed => output.ToString();

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Game.Run(command);
    }

    protected static GameObject Obj(string name, int n = 1) => Host.Find(name, n);
    protected static bool Active(string name) => Obj(name) != null;
    protected static string Label(string name) => Obj(name).GetComponent<Text>().text;
    protected static GameManagerBehavior Manager => Obj("GameManager").GetComponent<GameManagerBehavior>();

    /// <summary>Runs frames until the condition holds, at most a minute of game time.</summary>
    protected static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 3600 && !condition(); i++) Host.Frame();
        Assert.True(condition());
    }

    /// <summary>Opens the map from the title.</summary>
    protected static void Map() => Run("tap Start", "wait 1.1");

    /// <summary>Loads a level as Loading does; quiet holds back the level's own enemies.</summary>
    protected static void Level(int n = 1, string guns = "12345", bool quiet = true)
    {
        PlayerPrefs.SetString("NumberGun", guns);
        SceneManager.LoadScene(n);
        Host.Frame();
        Host.Frame();
        if (quiet) Manager.spawnInterval = 1e6f;
    }

    /// <summary>An enemy of the level (0 Robot, 1 Tank, 2 OtoBoom) at x, y, standing still or walking to toY.</summary>
    protected static GameObject Enemy(int kind, float x, float y, float toY = float.NaN)
    {
        GameObject enemy = Manager.enemies[kind].Spawn(new Vector3(x, y, 0), Quaternion.identity);
        MoveEnemy move = enemy.GetComponent<MoveEnemy>();
        if (float.IsNaN(toY)) move.speed = move.speedDefault = 0;
        GameObject from = new GameObject("From"), to = new GameObject("To");
        from.transform.position = new Vector3(x, y, 0);
        to.transform.position = new Vector3(x, float.IsNaN(toY) ? y + 1 : toY, 0);
        move.waypoints = new[] { from, to };
        return enemy;
    }

    protected static float Health(GameObject enemy)
        => enemy.transform.FindChild("HealthBar").GetComponent<HealthBar>().currentHealth;
}
