using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PlayerStateTests
{
    public PlayerStateTests()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        PlayerPrefs.DeleteAll();
        // The smallest scene PlayerState runs in: a main camera with Pause, and the player.
        SceneManager.Build = i =>
        {
            var camera = new GameObject("Camera") { tag = "MainCamera" };
            camera.AddComponent<Camera>();
            camera.AddComponent<Pause>();
            new GameObject("Player").AddComponent<PlayerState>();
        };
        SceneManager.LoadScene(1);
    }

    [Fact]
    public void FoodOrWaterRunningOutSetsHealthToZero()
    {
        PlayerState.AddFood(-PlayerState.GetFood());
        Assert.Equal(0, PlayerState.GetHealth());

        SceneManager.LoadScene(1);
        PlayerState.AddWater(-PlayerState.GetWater() - 5);
        Assert.Equal(0, PlayerState.GetWater());
        Assert.Equal(0, PlayerState.GetHealth());
    }

    [Fact]
    public void HealthStaysWithinZeroAndStart()
    {
        PlayerState.AddHealth(5);
        Assert.Equal(PlayerState.GetStartHealth(), PlayerState.GetHealth());
        PlayerState.AddHealth(-100);
        Assert.Equal(0, PlayerState.GetHealth());
    }

    [Fact]
    public void FoodDropsEveryThirtySecondsWhileNotPaused()
    {
        for (int i = 0; i < 31 * 50; i++) Application.Frame();
        Assert.Equal(PlayerState.GetStartFood() - 1, PlayerState.GetFood());

        Camera.main.GetComponent<Pause>().Paused(true);
        for (int i = 0; i < 31 * 50; i++) Application.Frame();
        Assert.Equal(PlayerState.GetStartFood() - 1, PlayerState.GetFood());
    }
}
