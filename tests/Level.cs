using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program on a fresh PlayerPrefs file and a fixed seed, in level 1 unless told
/// otherwise, and runs its commands.
/// </summary>
public abstract class Level
{
    protected Level(int scene = 1)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(7);
        Program.Start(scene);
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.Equal("", Program.Run(line));
    }

    protected static Transform Player => GameObject.Find("Player").transform;

    protected static T Cam<T>() => Camera.main.GetComponent<T>();

    protected static T Any<T>() where T : Object => Object.FindObjectsOfType<T>(true).First();

    protected static GameObject[] Clones(string name) => Object.FindObjectsOfType<Transform>()
        .Select(t => t.gameObject).Where(g => g.name == name + "(Clone)").ToArray();

    protected static void NoEnemies() => Cam<BotsSpaun>().maxEnemySpawned = 0;
}
