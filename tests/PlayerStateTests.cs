/*
 * Checks PlayerState's limits directly, without game commands: emptying food or water zeroes
 * health, and health is clamped.
 */
using UnityEngine;
using Xunit;

public class PlayerStateTests : Level
{
    [Fact]
    public void FoodOrWaterRunningOutSetsHealthToZero()
    {
        PlayerState.AddFood(-PlayerState.GetFood());
        Assert.Equal(0, PlayerState.GetHealth());

        Program.Start(1);
        // Taking 5 more than the water held shows water stops at 0 rather than going negative.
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
}
