/*
 * Drives level 1 through Level's text commands and checks the results on live scene objects and on
 * PlayerState. Every test starts from the state Level's constructor builds: empty PlayerPrefs,
 * random seed 7 and scene 1. Many tests first set the enemy cap to zero, so spawns cannot move the
 * player or change its health. Waits advance game time, so the expected counts and distances below
 * follow from the seconds passed. Some tests call Program.Start again in the middle to reload the
 * scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class LevelTests : Level
{
    [Fact]
    public void ANewLevelPlacesTreesRocksPickupsAndClouds()
    {
        // A zero enemy cap keeps spawns from disturbing the counts and the cloud timing below.
        NoEnemies();
        ResConnection[] res = Object.FindObjectsOfType<ResConnection>();
        // Under seed 7 a fresh level holds five trees and five rocks.
        Assert.Equal(5, res.Count(r => r.tag == "Tree"));
        Assert.Equal(5, res.Count(r => r.tag == "Rock"));
        // Ten distinct rounded x values among ten objects mean no two resources share a grid
        // column.
        Assert.Equal(10, res.Select(r => Mathf.RoundToInt(r.transform.position.x)).Distinct().Count());

        // After 10 seconds exactly one pickup has appeared, at least 14.4 units to either side of
        // the player.
        Run("wait 10");
        PickedObject picked = Assert.Single(Object.FindObjectsOfType<PickedObject>());
        Assert.True(Math.Abs(picked.transform.position.x - Player.position.x) >= 14.4f);
        GameObject cloud = Cam<CloudSystem>().CloudContainer.GetChild(0).gameObject;
        Assert.Equal(2, Cam<CloudSystem>().CloudContainer.childCount);
        float x = cloud.transform.position.x;
        Run("wait 1");
        // Within one second the first of the two clouds has drifted left.
        Assert.True(cloud.transform.position.x < x);
        Run("wait 180");
        // A destroyed Unity object compares equal to null, so this shows the cloud was removed
        // within 180 more seconds.
        Assert.True(cloud == null);
    }

    [Fact]
    public void WalkingMovesFiveUnitsASecondAndTheCameraFollows()
    {
        NoEnemies();
        // One second at Move 1 covers 5 units from x = 0.
        Run("send Player Move 1", "wait 1");
        Assert.Equal(5, Player.position.x, 1);
        // Walking left for 0.4 s takes the player 2 units back to x = 3, and after Move 0 the next
        // second adds nothing. Facing left flips localScale.x to -1, and the camera's x matches
        // the player's.
        Run("send Player Move -1", "wait 0.4", "send Player Move 0", "wait 1");
        Assert.Equal(3, Player.position.x, 1);
        Assert.True(Player.GetComponent<PlayerMove>().isTurnLeft);
        Assert.Equal(-1, Player.localScale.x);
        Assert.Equal(Player.position.x, Camera.main.transform.position.x);

        // With the camera's Paused flag set, a second of walking right leaves x at 3.
        Run("send Camera Paused true", "send Player Move 1", "wait 1");
        Assert.Equal(3, Player.position.x, 1);
    }

    [Fact]
    public void JumpingPushesUpOnlyFromTheGround()
    {
        // From the starting ground height y = -2, a jump sets vertical velocity 8 and plays the
        // Jump sound.
        Run("send Player StartJump", "wait 0.1");
        string shown = Program.Show();
        Assert.Contains("Player (0, -2, 0) velocity (0, 8)\n", shown);
        Assert.Contains("sounds: Jump\n", shown);

        // Zeroing velocity and lifting the player to y = 1 takes it off the ground, so a second
        // StartJump must leave no velocity in the shown state and play no sound.
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Player.position = new Vector3(0, 1, 0);
        Run("send Player StartJump", "wait 0.1");
        shown = Program.Show();
        Assert.Contains("Player (0, 1, 0)\n", shown);
        Assert.DoesNotContain("sounds:", shown);
    }

    [Fact]
    public void SelectingAnInstrumentSetsDamageAndTheStrikersMaterial()
    {
        var ci = Any<ChangeInstrument>();
        // Damage per instrument index is 6 for 0, 2 for 1 and 3 for 2. The order 1, 2, 0 makes
        // every selection differ from the previous one. The striker's material must be the very
        // instance listed for that index.
        int[] damages = { 6, 2, 3 };
        foreach (int i in new[] { 1, 2, 0 })
        {
            Run("send SelectInstrument Select " + i);
            Assert.Equal(i, PlayerState.GetInstrument());
            Assert.Equal(damages[i], PlayerState.GetDamage());
            Assert.Same(ci.instrumentMaterials[i], ci.GetComponent<MeshRenderer>().material);
        }
    }

    [Fact]
    public void TheSwordKillsAnEnemyInTwoStrikesAndFreesItsSlot()
    {
        // Only the first enemy type is allowed, with at most one alive, so the single clone found
        // after 7 seconds is known.
        Cam<BotsSpaun>().maxEnemySpawned = 1;
        Cam<BotsSpaun>().enemys = new[] { Cam<BotsSpaun>().enemys[0] };
        Run("wait 7");
        GameObject enemy = Assert.Single(Clones("Enemy"));
        // Moving by the sign of the enemy's x turns the player toward it before stopping. The
        // first strike lands within one 0.02 s step and leaves the enemy at 4 health.
        Run("send Player Move " + Math.Sign(enemy.transform.position.x), "send Player Move 0", "send PlayerHit StartHit", "wait 0.02");
        Assert.Equal(4, enemy.GetComponent<EnemyHealth>().GetHealth());
        // A second strike within the next half second brings health to zero or below, which awards
        // 10 experience and a +10xp text.
        Run("wait 0.5", "send PlayerHit StopHit");
        Assert.True(enemy.GetComponent<EnemyHealth>().GetHealth() <= 0);
        Assert.Equal(10, PlayerState.GetExp());
        Assert.Equal("+10xp", Clones("ExpText")[0].GetComponent<TextMesh>().text);

        // The dead enemy is destroyed within 1.1 s, and its freed slot lets a new one spawn within
        // 3 s more.
        Run("wait 1.1");
        Assert.True(enemy == null);
        Run("wait 3");
        Assert.Single(Clones("Enemy"));

        // An enemy above the player is reached by the forward-up and the up ray, but struck once.
        Run("send Player Move 1", "send Player Move 0");
        // The enemy is placed 1.2 units right of and 0.5 above the player, who now faces right.
        // Health 4 after the strike shows the hit counted once.
        enemy = Object.Instantiate(Cam<BotsSpaun>().enemys[0], Player.position + new Vector3(1.2f, 0.5f, 0), Quaternion.identity);
        Run("send PlayerHit StartHit", "wait 0.02", "send PlayerHit StopHit");
        Assert.Equal(4, enemy.GetComponent<EnemyHealth>().GetHealth());
    }

    [Fact]
    public void TheAxeBreaksATreeAndThePickaxeARockAndDigsAhead()
    {
        NoEnemies();
        // Only one tree and one rock are kept, far apart at x = 10 and x = -10, so each strike can
        // reach only the intended target.
        ResConnection[] res = Object.FindObjectsOfType<ResConnection>();
        ResConnection tree = res.First(r => r.tag == "Tree"), rock = res.First(r => r.tag == "Rock");
        foreach (ResConnection other in res.Except(new[] { tree, rock })) Object.Destroy(other.gameObject);
        tree.transform.position = new Vector3(10, -2.5f, 1);
        rock.transform.position = new Vector3(-10, -2.5f, 0);
        // The player stands 1.2 units left of the tree and uses the axe (instrument 1).
        Player.position = new Vector3(tree.transform.position.x - 1.2f, -2, 0);
        Run("send SelectInstrument Select 1", "send PlayerHit StartHit");
        while (tree != null) Run("wait 0.02");
        // The tree count exceeds 2 by between 2 and 4, and that excess equals the Wood clones
        // lying on the ground. Breaking the tree gives 1 experience.
        Assert.InRange(PlayerState.GetTree() - 2, 2, 4);
        Assert.Equal(PlayerState.GetTree() - 2, Clones("Wood").Length);
        Assert.Equal(1, PlayerState.GetExp());
        // Within 0.7 s more, every Wood clone is gone.
        Run("wait 0.7", "send PlayerHit StopHit");
        Assert.Empty(Clones("Wood"));

        // The striker's block is not the rock's, which would break the rock a second time.
        Player.position = new Vector3(rock.transform.position.x - 1.5f, -2, 0);
        // Two seconds with the pickaxe, standing 1.5 units left of the rock, break the rock and
        // then damage the ground block ahead.
        Run("send SelectInstrument Select 2", "send PlayerHit StartHit", "wait 2", "send PlayerHit StopHit");
        Assert.True(rock == null);
        Assert.InRange(PlayerState.GetRock() - 2, 2, 4);
        // The block ahead sits at the player's x plus 0.9, rounded, at y = -3. For example, x =
        // -11.5 gives -10.6, which rounds to -11, so the block at (-11, -3, 0) must have lost
        // health.
        Vector3 ahead = new Vector3(Mathf.RoundToInt(Player.position.x + 0.9f), -3, 0);
        Transform ground = Cam<EnviropmentSpaun>().Ground;
        Assert.Contains(Enumerable.Range(0, ground.childCount).Select(ground.GetChild), b => b.position == ahead && b.GetComponent<DigedObject>().GetHealth() < 4);
    }

    [Fact]
    public void DiggingTakesABlockInFourTouchesAndBreaksWhatStandsOnIt()
    {
        NoEnemies();
        ResConnection tree = Object.FindObjectsOfType<ResConnection>().First(r => r.tag == "Tree");
        // The player stands on the tree's own column, so the block dug is the one the tree rests
        // on.
        int x = Mathf.RoundToInt(tree.transform.position.x);
        Player.position = new Vector3(x, -2, 0);
        Transform ground = Cam<EnviropmentSpaun>().Ground;
        // This is the index of the ground block at (x, -3, 0), used later to check the ground's
        // deletion flag.
        int index = Enumerable.Range(0, ground.childCount).First(i => ground.GetChild(i).position == new Vector3(x, -3, 0));
        var block = ground.GetChild(index).GetComponent<DigedObject>();

        // Holding a touch at (400, 0) for 0.6 s leaves the block at 3 health and shows the marker,
        // whose alpha 1 - 150/255 is about 0.412.
        Run("touch 400 0", "wait 0.6");
        Assert.Equal(3, block.GetHealth());
        Image marker = Player.GetComponent<PlayerDig>().marker;
        Assert.True(marker.enabled);
        Assert.Equal(1 - 150 / 255f, marker.color.a, 3);
        // By 2.2 s in total the block is disabled and flagged deleted at its index, and the tree
        // standing on it is destroyed.
        Run("wait 1.6", "untouch");
        Assert.False(block.gameObject.activeSelf);
        Assert.True(Cam<EnviropmentSpaun>().GetIsGroundDelete(index));
        Assert.True(tree == null);

        // A built object is placed one column right of the dug cell. One 0.02 s step lets it set
        // up before its health is read, and half a second of touch at (800, 240) takes exactly one
        // point.
        GameObject built = Object.Instantiate(Cam<EnviropmentSpaun>().BuildObjects[0], new Vector3(x + 1, -2, 0), Quaternion.identity, Cam<EnviropmentSpaun>().EnviropmentTransform);
        Run("wait 0.02");
        int health = built.GetComponent<ResConnection>().GetHealth();
        Run("touch 800 240", "wait 0.5", "untouch");
        Assert.Equal(health - 1, built.GetComponent<ResConnection>().GetHealth());
    }

    [Fact]
    public void BuildingPlacesBlocksFromTheBagOnFreeCellsWithinReach()
    {
        NoEnemies();
        var bag = Any<Bag>();
        var build = Player.GetComponent<PlayerBuild>();
        // Paused 4 followed by StartBuild 0 enables building with bag slot 0, hides the bag and
        // leaves the game unpaused.
        Run("send Camera Paused 4", "send Bag StartBuild 0");
        Assert.True(build.enabled);
        Assert.False(bag.gameObject.activeSelf);
        Assert.False(Cam<Pause>().GetPause());

        // A touch at (560, 360) places one Block1 at (2, 0, 0), and the count drops to 9.
        Run("touch 560 360", "wait 0.5", "untouch");
        Assert.Equal(new Vector3(2, 0, 0), Assert.Single(Clones("Block1")).transform.position);
        Assert.Equal(9, build.CountObject);
        // Touching the same, now occupied, cell again and then (800, 240) places nothing: there is
        // still one block and the shown count stays 9.
        Run("touch 560 360", "wait 0.5", "untouch", "touch 800 240", "wait 0.5", "untouch");
        Assert.Single(Clones("Block1"));
        Assert.Equal("9", build.TextCount.text);

        // After stopping and saving, bag slot 0 holds 9, the bag is shown again, and the saved
        // environment lists an entry with id 14.
        Run("send Player StopBuild", "send SaveGame Save");
        Assert.Equal(9, bag.counts[0]);
        Assert.False(build.enabled);
        Assert.True(bag.gameObject.activeSelf);
        Assert.Contains(Enumerable.Range(0, PlayerPrefs.GetInt("1curCountEnvir")), i => PlayerPrefs.GetInt("1envir" + i + "id") == 14);
    }

    [Fact]
    public void WalkingIntoPickupsAddsWhatEachTypeGives()
    {
        NoEnemies();
        var envir = Cam<EnviropmentSpaun>();
        var enemy = envir.GetComponent<BotsSpaun>().enemys[0].GetComponent<EnemyController>();
        // The loop covers every environment pickup plus the food and water an enemy drops.
        foreach (GameObject pickup in envir.pickedObjs.Concat(new[] { enemy.Food, enemy.Water }))
        {
            // Health 10 and food and water at 5 leave room below each limit, so every gain shows.
            PlayerState.SetHealth(10);
            PlayerState.SetFood(5);
            PlayerState.SetWater(5);
            int[] before = Figures();
            // The pickup lies 1.2 units right. Walking for 0.2 s covers 1 unit, enough to touch
            // it, and one more step lets the pickup apply.
            Object.Instantiate(pickup, Player.position + new Vector3(1.2f, 0, 0), Quaternion.identity, envir.EnviropmentTransform);
            Run("send Player Move 1", "wait 0.2", "send Player Move 0", "wait 0.02");
            int type = pickup.GetComponent<PickedObject>().type;
            int[] gain = Figures().Zip(before, (a, b) => a - b).ToArray();
            // Figures lists values in pickup type order, so type n changes index n - 1. Type 1
            // gives 2 health and any other type gives 1 of its item; types 1 to 3 also give 1
            // experience. For example, type 5 expects only tree +1.
            int[] expected = new int[9];
            expected[type - 1] = type == 1 ? 2 : 1;
            expected[8] = type <= 3 ? 1 : 0;
            Assert.Equal(expected, gain);
        }
        // Exactly three experience popups remain afterwards.
        Assert.Equal(3, Clones("ExpText").Length);
    }

    /// <summary>
    /// The order matches pickup type numbers 1 to 8, with experience last at index 8.
    /// </summary>
    static int[] Figures() => new[]
    {
        PlayerState.GetHealth(), PlayerState.GetFood(), PlayerState.GetWater(), PlayerState.GetRock(), PlayerState.GetTree(),
        PlayerState.GetAbstractRes(), PlayerState.GetCoal(), PlayerState.GetIron(), PlayerState.GetExp()
    };

    [Fact]
    public void FoodAndWaterRunOutAndThePlayerDies()
    {
        NoEnemies();
        // Console output is captured to see the ad message and is restored in finally even if an
        // assert fails.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            // After 61.5 s, food has fallen from 10 to 8 and water to 9.
            Run("wait 61.5");
            Assert.Equal(8, PlayerState.GetFood());
            Assert.Equal(9, PlayerState.GetWater());
            // With food at 1, 30.6 s more empties it. That zeroes health, stops the camera
            // following and makes Death the last sound played.
            PlayerState.SetFood(1);
            Run("wait 30.6");
            Assert.Equal(0, PlayerState.GetHealth());
            Assert.False(Cam<CameraFolow>().enabled);
            Assert.Equal("Death", AudioSource.played.Last().name);
            Run("wait 1.1");
        }
        finally
        {
            Console.SetOut(console);
        }
        // By 1.1 s after death the player has fallen below y = -7, the game is paused and a video
        // ad was shown.
        Assert.True(Player.position.y < -7);
        Assert.True(Cam<Pause>().GetPause());
        Assert.Contains("Ad shown: video", output.ToString());
    }

    [Fact]
    public void EnemiesSpawnBesideThePlayerWalkUpAndStrike()
    {
        Transform enemies = Cam<BotsSpaun>().PlaceToSpawn;
        Cam<BotsSpaun>().maxEnemySpawned = 2;
        // With cap 2, the first enemy appears between 1.9 and 2.02 s, about 14.4 units from the
        // player, and the second within 9 s more.
        Run("wait 1.9");
        Assert.Equal(0, enemies.childCount);
        Run("wait 0.12");
        Assert.Equal(1, enemies.childCount);
        Assert.InRange(Math.Abs(enemies.GetChild(0).position.x - Player.position.x), 14.3f, 14.5f);
        Run("wait 3", "wait 6");
        Assert.Equal(2, enemies.childCount);

        // Every type can spawn, the last one included, and each one walks or flies up and strikes.
        Cam<BotsSpaun>().maxEnemySpawned = 12;
        // Cap 12 and a 0.1 s interval yield enough spawns in 1.5 s to see all three types.
        Cam<BotsSpaun>().timeToSpaun = 0.1f;
        Run("wait 1.5");
        Assert.Equal(3, enemies.Cast<Transform>().Select(e => e.GetComponent<EnemyController>().enemyType).Distinct().Count());
        for (int i = 0; i < 3; i++)
        {
            // Each type is tested alone on a reloaded level, placed 3 units right of the player.
            // Within 1.5 s it must take health below the starting 20 and show a -1 damage popup.
            Program.Start(1);
            NoEnemies();
            Object.Instantiate(Cam<BotsSpaun>().enemys[i], new Vector3(3, -2, 0), Quaternion.identity, Cam<BotsSpaun>().PlaceToSpawn);
            Run("wait 1.5");
            Assert.True(PlayerState.GetHealth() < 20);
            Assert.Equal("-1", Clones("DamageText")[0].GetComponent<TextMesh>().text);
        }
    }

    [Fact]
    public void TheTorchLightsBurnsNinetySecondsAndGoesOut()
    {
        NoEnemies();
        var torch = Any<PlayerTorch>();
        var recipe = Any<Recipie>();
        // Getting the torch recipe shows the torch button with a full lifetime slider. Each Change
        // 3 toggles the torch on or off.
        Run("send Torch SetTorchRec TorchRecipe");
        Assert.True(torch.TorchButton.activeSelf);
        Assert.Equal(1, torch.lifeTimeSlider.value);
        Run("send PlayerHit Change 3");
        Assert.True(torch.gameObject.activeSelf);
        Run("send PlayerHit Change 3");
        Assert.False(torch.gameObject.activeSelf);

        // With the recipe hidden, a lit torch is at half life after 45 s. It burns out just after
        // 90 s, which hides its button and shows the recipe again.
        recipe.gameObject.SetActive(false);
        Run("send PlayerHit Change 3", "wait 45");
        Assert.Equal(0.5, torch.lifeTimeSlider.value, 2);
        Run("wait 45.1");
        Assert.False(torch.gameObject.activeSelf);
        Assert.False(torch.TorchButton.activeSelf);
        Assert.True(recipe.gameObject.activeSelf);
    }

    [Fact]
    public void RewardedAdsRestoreHealthFoodAndWater()
    {
        // Each rewarded ad fills its value back to the full 20 health, 10 food and 10 water.
        PlayerState.SetHealth(3);
        PlayerState.SetFood(2);
        PlayerState.SetWater(1);
        Run("send PlayerAddState AddHealth", "send PlayerAddState AddFood", "send PlayerAddState AddWater");
        Assert.Equal(new[] { 20, 10, 10 }, new[] { PlayerState.GetHealth(), PlayerState.GetFood(), PlayerState.GetWater() });
    }

    [Fact]
    public void PauseStopsWalkingTimersSpawnsAndHunger()
    {
        GameObject menu = Cam<Pause>().Menus[0];
        var timer = Any<Timer>();
        float time = timer.GetTime();
        // Paused 0 opens menu 0. The 40 s that follow with Move 1 leave position, timer, food,
        // enemies and pickups untouched.
        Run("send Camera Paused 0", "send Player Move 1", "wait 40");
        Assert.True(Cam<Pause>().GetPause());
        Assert.True(menu.activeSelf);
        Assert.Contains("[PauseMenu]", Program.Show());
        Assert.Equal(0, Player.position.x);
        Assert.Equal(time, timer.GetTime());
        Assert.Equal(10, PlayerState.GetFood());
        Assert.Equal(0, Cam<BotsSpaun>().PlaceToSpawn.childCount);
        Assert.Empty(Object.FindObjectsOfType<PickedObject>());

        // The same command again closes the menu and resumes. One second of the still-active Move
        // 1 then walks 5 units.
        Run("send Camera Paused 0", "wait 1");
        Assert.DoesNotContain("[PauseMenu]", Program.Show());
        Assert.Equal(5, Player.position.x, 1);
    }

    [Fact]
    public void SavingWritesTheLevelUnderTheSceneIndex()
    {
        // The setup uses the pickaxe, walks one second left to x = -5 so the player faces left,
        // then holds a 2.2 s touch that removes one ground block.
        Run("send SelectInstrument Select 2", "send Player Move -1", "wait 1", "send Player Move 0", "touch 400 0", "wait 2.2", "untouch");
        Run("send SaveGame Save");
        // Every key starts with the scene index 1.
        Assert.Equal(1, PlayerPrefs.GetInt("1IsSave"));
        Assert.Equal(2, PlayerPrefs.GetInt("1Instrument"));
        Assert.Equal(PlayerState.GetHealth(), PlayerPrefs.GetInt("1Health"));
        Assert.Equal(-5, PlayerPrefs.GetFloat("1PosX"), 2);
        Assert.Equal(-1, PlayerPrefs.GetInt("1Turn"));
        Assert.Equal(Any<Timer>().GetTime(), PlayerPrefs.GetFloat("1Time"));
        Assert.Equal(10, PlayerPrefs.GetInt("1bag0"));
        // One enemy has spawned by then, and the ten trees and rocks are listed. The dug block
        // sets exactly one ground flag.
        Assert.Equal(1, PlayerPrefs.GetInt("1curCountEnemy"));
        Assert.Equal(10, PlayerPrefs.GetInt("1curCountEnvir"));
        Assert.Equal(1, Enumerable.Range(0, PlayerPrefs.GetInt("1curCountGround")).Sum(i => PlayerPrefs.GetInt("1ground" + i)));
        Assert.Equal(0, PlayerPrefs.GetInt("1IsTorchHave"));
        Assert.True(Any<Menu>().SaveMark.activeSelf);
    }

    [Fact]
    public void ContinuingRestoresTheSavedLevel()
    {
        // The axe, 2.5 s of walking left to x = -12.5, a dug block, a lit torch, 42 experience and
        // 3 in bag slot 1 give the save distinct values to compare.
        Run("send SelectInstrument Select 1", "send Player Move -1", "wait 2.5", "send Player Move 0", "touch 400 0", "wait 2.2", "untouch");
        Run("send Torch SetTorchRec TorchRecipe", "send PlayerHit Change 3");
        PlayerState.SetExp(42);
        Any<Bag>().counts[1] = 3;
        Run("send SaveGame Save");
        // The names and positions of every environment object, plus the enemy position and the
        // timer, record the saved state.
        string[] envir = Cam<EnviropmentSpaun>().EnviropmentTransform.Cast<Transform>().Select(t => t.name + t.position).ToArray();
        Vector3 enemy = Cam<BotsSpaun>().PlaceToSpawn.GetChild(0).position;
        float time = Any<Timer>().GetTime();

        // Setting 1IsLoad before the restart makes the level load from the save, and loading
        // clears the flag.
        PlayerPrefs.SetInt("1IsLoad", 1);
        Program.Start(1);
        Assert.Equal(0, PlayerPrefs.GetInt("1IsLoad"));
        Assert.Equal(42, PlayerState.GetExp());
        Assert.Equal(1, PlayerState.GetInstrument());
        Assert.Equal(-12.5f, Player.position.x, 1);
        Assert.True(Player.GetComponent<PlayerMove>().isTurnLeft);
        Assert.Equal(time, Any<Timer>().GetTime(), 1);
        Assert.Equal(3, Any<Bag>().counts[1]);
        Assert.Equal(enemy, Cam<BotsSpaun>().PlaceToSpawn.GetChild(0).position);
        Assert.Equal(envir, Cam<EnviropmentSpaun>().EnviropmentTransform.Cast<Transform>().Select(t => t.name + t.position).ToArray());
        Assert.Equal(1, Cam<EnviropmentSpaun>().Ground.Cast<Transform>().Count(b => !b.gameObject.activeSelf));
        Assert.True(Any<PlayerTorch>().gameObject.activeSelf);
        Assert.True(Any<PlayerTorch>().TorchButton.activeSelf);

        // The loaded enemies count toward the cap.
        Cam<BotsSpaun>().maxEnemySpawned = 1;
        // 2.1 s passes the first spawn time seen in the spawn test, yet no second enemy appears.
        Run("wait 2.1");
        Assert.Equal(1, Cam<BotsSpaun>().PlaceToSpawn.childCount);
    }
}
