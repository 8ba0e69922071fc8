/*
 * Builds each scene's objects in code when SceneManager loads a scene, with Program.Start setting
 * Build as the builder before it loads scene 0. Small helpers make named, tagged and layered
 * objects with colliders, renderers and placeholder art. The two builders then link the objects'
 * public fields to one another, so each script holds its partners before it wakes. In the level,
 * the camera carries the level-wide scripts and the ground is a grid of diggable blocks. Every
 * spawnable thing is built once under an inactive holder, where the spawners find it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes in code as the editor would have: 0 the main menu, 1 to 3 the levels (one
/// layout). Art and sound are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Any index other than 0 builds the same level, so levels 1, 2 and 3 differ only by their
    /// build index, which Menu uses to look up the save flag.
    /// </summary>
    public static void Build(int index)
    {
        if (index == 0)
            BuildMenu();
        else
            BuildLevel();
    }

    /// <summary>
    /// The parent is set with worldPositionStays false, so x, y, sx and sy are local to the parent.
    /// The z position is always 0 and the z scale 1, so a caller that needs depth sets it
    /// afterwards, as the camera does. The tag is set only when one is given.
    /// </summary>
    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float sx = 1, float sy = 1, string tag = null, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        if (tag != null) go.tag = tag;
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(sx, sy, 1);
        return go;
    }

    /// <summary>
    /// The box's size is left as it is, so the box follows the object's scale. A trigger box
    /// reports overlaps instead of blocking, which pickups, resources and the grounded sensor use.
    /// </summary>
    static BoxCollider2D Box(GameObject go, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Each call makes a fresh sprite and texture that carry only a name, which Program.Show prints
    /// for an Image.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name, texture = new Texture { name = name } };

    /// <summary>
    /// Each call makes a new material, so objects given the same art name still hold separate
    /// materials.
    /// </summary>
    static Material Mat(string name) => new Material { name = name, mainTexture = new Texture { name = name } };

    static MeshRenderer Renderer(GameObject go, string art)
    {
        var r = go.AddComponent<MeshRenderer>();
        r.sharedMaterial = Mat(art);
        return r;
    }

    /// <summary>
    /// The clips fill sounds in a fixed order: Jump 0, Hit 1, Death 2, Tree 3, Rock 4, Dig 5. Show
    /// lists a played clip by this name.
    /// </summary>
    static PlayerSounds Sounds(GameObject go)
    {
        go.AddComponent<AudioSource>();
        var ps = go.AddComponent<PlayerSounds>();
        ps.sounds = new AudioClip[6];
        string[] names = { "Jump", "Hit", "Death", "Tree", "Rock", "Dig" };
        for (int i = 0; i < names.Length; i++) ps.sounds[i] = new AudioClip { name = names[i] };
        return ps;
    }

    /// <summary>
    /// The object is made inactive before the component is added, so an element built inactive does
    /// not wake until something activates it. The method returns the component, not the object.
    /// </summary>
    static T Ui<T>(string name, Transform parent, bool active = true) where T : Component
    {
        GameObject go = Make(name, parent);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    static GameObject Pickup(string name, Transform prefabs, int type, int id)
    {
        GameObject go = Make(name, prefabs, sx: 0.5f, sy: 0.5f, tag: "PickedObject");
        Box(go, true);
        go.AddComponent<PickedObject>().type = type;
        go.AddComponent<InitializeObject>().id = id;
        Renderer(go, name);
        return go;
    }

    /// <summary>
    /// Every resource gets the one particle system that BuildLevel passes in. sy makes trees 2
    /// units tall and rocks 1.
    /// </summary>
    static GameObject Resource(string name, Transform prefabs, string tag, int layer, float sy, int id, ParticleSystem particle)
    {
        GameObject go = Make(name, prefabs, sy: sy, tag: tag, layer: layer);
        Box(go, true);
        go.AddComponent<ResConnection>().ps = particle;
        go.AddComponent<InitializeObject>().id = id;
        Renderer(go, name);
        return go;
    }

    /// <summary>
    /// Types 0 and 1 walk with PlayerMove. Type 2 flies with EnemyFly and has no PlayerMove, which
    /// makes EnemyController measure the full distance for it.
    /// </summary>
    static GameObject Enemy(string name, Transform prefabs, int type, GameObject food, GameObject water)
    {
        GameObject go = Make(name, prefabs, sy: type == 2 ? 1 : 1.5f, tag: "Enemy", layer: 10);
        var eh = go.AddComponent<EnemyHealth>();
        eh.col = Box(go);
        var ec = go.AddComponent<EnemyController>();
        ec.enemyType = type;
        ec.Food = food;
        ec.Water = water;
        Sounds(go);
        Renderer(go, name);
        // The flyer returns here without PlayerMove or a child, so its EnemyController has neither
        // pm nor ph and strikes only through LitleEnemyHit.
        if (type == 2)
        {
            go.AddComponent<EnemyFly>();
            go.AddComponent<LitleEnemyHit>();
            return go;
        }
        go.AddComponent<PlayerMove>();
        // Type 0's child is named EnemyHit because EnemyController.Awake takes the first PlayerHit
        // on an object whose name starts with Enemy. Type 1's Body child gets no script here.
        GameObject child = Make(type == 0 ? "EnemyHit" : "Body", go.transform);
        if (type == 0)
        {
            child.AddComponent<PlayerHit>();
            child.AddComponent<EnemyHit>();
        }
        else
            go.AddComponent<LitleEnemyHit>();
        return go;
    }

    // Panels: 0 the main menu, 1 the level list, 2 the loading panel. The panels' scripts are
    // built before SelectMenu, so they start before it hides their panels.
    static void BuildMenu()
    {
        Transform canvas = Make("Canvas", null).transform;
        GameObject main = Ui<Image>("MainMenu", canvas).gameObject;
        GameObject list = Ui<Image>("Levels", canvas).gameObject;
        var events = list.AddComponent<ButtonEvents>();
        var unlock = list.AddComponent<UnlockLevel>();
        unlock.LockedSprite = Art("Locked");
        unlock.UnlockedSprite = Art("Unlocked");
        // One card per level in level order, so levels[i - 1] holds the card of level i.
        unlock.levels = new GameObject[3];
        for (int i = 1; i <= 3; i++)
        {
            Image card = Ui<Image>("Level" + i, list.transform);
            card.sprite = Art("Level" + i);
            // Each card gets a lock, a continue and a new-game button named with its level number,
            // which Program's send command can find by name.
            Ui<Button>("Lock" + i, card.transform).gameObject.AddComponent<Image>();
            Ui<Button>("Continue" + i, card.transform);
            Ui<Button>("NewGame" + i, card.transform);
            unlock.levels[i - 1] = card.gameObject;
        }
        GameObject loading = Ui<Image>("Loading", canvas).gameObject;
        // ButtonEvents is given LoadLevel and SelectMenu through its fields rather than by a
        // lookup.
        events.loadLevel = loading.AddComponent<LoadLevel>();
        events.loadLevel.LoadSlider = Ui<Slider>("LoadSlider", loading.transform);
        events.selectMenu = Ui<SelectMenu>("SelectMenu", canvas);
        events.selectMenu.Menus = new[] { main, list, loading };
        Ui<EventSystem>("EventSystem", null);
    }

    // Layers: 2 player, 8 ground, 10 enemies, 11 trees, 12 rocks, 13 built blocks.
    static void BuildLevel()
    {
        // 60 columns by 5 rows make 300 ground blocks. The width also goes to EnviropmentSpaun,
        // CloudSystem and each cloud, and the depth goes to EnviropmentSpaun.
        const int groundWidth = 60, groundDepth = 5;

        GameObject cam = Make("Camera", null, 0, -2, tag: "MainCamera");
        // Make fixes z at 0, so the camera is moved back to z -10 here. CameraFolow keeps this z
        // while it copies the player's x and y.
        cam.transform.localPosition = new Vector3(0, -2, -10);
        // The level-wide scripts all sit on the camera, which is how EnemyController, EnemyFly,
        // Bag and Timer reach them through Camera.main.
        cam.AddComponent<Camera>();
        var pause = cam.AddComponent<Pause>();
        var bots = cam.AddComponent<BotsSpaun>();
        var envir = cam.AddComponent<EnviropmentSpaun>();
        var folow = cam.AddComponent<CameraFolow>();
        var clouds = cam.AddComponent<CloudSystem>();
        var textures = cam.AddComponent<SetMaterialTextures>();

        GameObject ground = Make("Ground", null);
        // Columns run from x -30 to 29 and rows from y -3 down to -7, one unit apart.
        for (int y = 0; y < groundDepth; y++)
            for (int x = -groundWidth / 2; x < groundWidth / 2; x++)
            {
                GameObject block = Make("GroundBlock", ground.transform, x, -3 - y, tag: "Ground", layer: 8);
                Box(block);
                // The Ground tag keeps the blocks out of Program.Show's object list. Dug-out
                // blocks are listed there instead once inactive.
                block.AddComponent<DigedObject>();
                block.AddComponent<GroundDestroy>();
            }
        GameObject enviropment = Make("Enviropment", null);
        GameObject enemies = Make("Enemies", null);
        GameObject cloudContainer = Make("Clouds", null, 0, 0);

        // The player: built before the object that holds SaveGame, so its Start runs first.
        GameObject player = Make("Player", null, 0, -2, tag: "Player", layer: 2);
        // The player's centre is at y -2, one unit above the top row's centres at -3, and it has a
        // Rigidbody2D and a solid box.
        player.AddComponent<Rigidbody2D>();
        Box(player);
        var animator = player.AddComponent<Animator>();
        // The jump clip fires one Jump event, and the hit clip fires Met twice.
        animator.events["Jump"] = new[] { "Jump" };
        animator.events["Hit"] = new[] { "Met", "Met" };
        Sounds(player);
        player.AddComponent<PlayerMove>();
        var dig = player.AddComponent<PlayerDig>();
        var build = player.AddComponent<PlayerBuild>();
        // PlayerBuild stays off until Bag.StartBuild enables it, and Bag.StopBuild turns it off
        // again.
        build.enabled = false;
        player.AddComponent<PlayerConnection>();
        player.AddComponent<PlayerState>();
        // Both texts are children of the player, 1 and 1.5 units above it. Their renderers start
        // off, so the texts start hidden.
        GameObject damageText = Make("DamageText", player.transform, 0, 1);
        damageText.AddComponent<TextMesh>().text = "-1";
        damageText.AddComponent<MeshRenderer>().enabled = false;
        GameObject expText = Make("ExpText", player.transform, 0, 1.5f);
        expText.AddComponent<TextMesh>().text = "+1xp";
        expText.AddComponent<MeshRenderer>().enabled = false;
        // The striker reaches ahead and down into the ground row, so the pickaxe digs ahead.
        GameObject striker = Make("PlayerHit", player.transform, 0.9f, -0.55f, 0.5f, 0.2f);
        // Worked: with the player at y -2, the striker's centre is at (0.9, -2.55). That point
        // lies inside the top-row block at x 1, whose unit box spans x 0.5 to 1.5 and y -3.5 to
        // -2.5.
        var hit = striker.AddComponent<PlayerHit>();
        var ci = striker.AddComponent<ChangeInstrument>();
        // The materials are in the order sword, axe, pickaxe, and the striker starts with the
        // sword.
        ci.instrumentMaterials = new[] { Mat("Sword"), Mat("Axe"), Mat("Pickaxe") };
        striker.AddComponent<MeshRenderer>().sharedMaterial = ci.instrumentMaterials[0];
        // The grounded sensor is a flat trigger 0.8 wide, 0.45 below the player's centre, on the
        // player's layer 2.
        GameObject wheel = Make("Grounded", player.transform, 0, -0.45f, 0.8f, 0.2f, layer: 2);
        Box(wheel, true);
        wheel.AddComponent<Grounded>();
        GameObject torch = Make("Torch", player.transform, 0.3f, 0.3f);
        // The torch starts inactive. ChangeInstrument gets it through its Torch field, and
        // PlayerTorch gets its button, slider, ChangeInstrument and recipe list below.
        torch.SetActive(false);
        var playerTorch = torch.AddComponent<PlayerTorch>();
        ci.Torch = torch;

        // The UI.
        Transform canvas = Make("Canvas", null).transform;
        // The marker's Image starts disabled, so Show does not list it until it is enabled.
        dig.marker = Ui<Image>("Marker", canvas);
        dig.marker.enabled = false;
        build.ImageBuildObject = Ui<Image>("BuildImage", canvas);
        build.TextCount = Ui<Text>("BuildCount", canvas);
        build.Enviropment = enviropment.transform;
        Button torchButton = Ui<Button>("TorchButton", canvas, false);
        torchButton.gameObject.AddComponent<Image>().sprite = Art("Torch");
        torchButton.gameObject.AddComponent<Outline>().enabled = false;
        playerTorch.TorchButton = torchButton.gameObject;
        playerTorch.lifeTimeSlider = Ui<Slider>("TorchSlider", torchButton.transform);
        playerTorch.ci = ci;
        // The five panels are built inactive in the order of Pause's indices, so Bag.StartBuild's
        // Paused(4) toggles the Bag panel.
        pause.Menus = new[] { "PauseMenu", "Recipes", "Panel2", "Panel3", "Bag" }.Select(n => Ui<Image>(n, canvas, false).gameObject).ToArray();
        playerTorch.recList = pause.Menus[1].AddComponent<RecipiesList>();
        // The recipe entry itself is built active under the inactive recipe panel.
        Ui<Recipie>("TorchRecipe", pause.Menus[1].transform).gameObject.AddComponent<Button>();
        var bag = pause.Menus[4].AddComponent<Bag>();
        // Ten blocks of each of five kinds, one count per BuildObjects entry, since Bag.StartBuild
        // indexes both arrays with the same id. Save and Load use the keys bag0 to bag4 after the
        // scene prefix.
        bag.counts = new[] { 10, 10, 10, 10, 10 };
        bag.playerBuild = build;
        build.bag = bag;
        var select = Ui<SelectInstrument>("SelectInstrument", canvas);
        select.ci = ci;
        var timer = Ui<Timer>("Timer", canvas);
        var save = Ui<SaveGame>("SaveGame", canvas);
        // The save mark is built inactive, and Menu.CheckSave shows it only when the scene's
        // IsSave flag is 1.
        save.gameObject.AddComponent<Menu>().SaveMark = Ui<Image>("SaveMark", save.transform, false).gameObject;
        save.gameObject.GetComponent<Menu>().SaveMark.GetComponent<Image>().sprite = Art("Saved");
        // SaveGame is given the player and the level's scripts through fields, not lookups.
        save.player = player.transform;
        save.selectInstr = select;
        save.timer = timer;
        save.bag = bag;
        save.botSpawn = bots;
        save.envirSpawn = envir;
        save.playerTorch = playerTorch;
        Ui<PlayerAddState>("PlayerAddState", canvas);
        Ui<EventSystem>("EventSystem", null);

        // Prefabs, under an inactive holder so that they never run themselves.
        GameObject holder = Make("Prefabs", null);
        holder.SetActive(false);
        Transform prefabs = holder.transform;
        // One particle system is shared by every tree and rock prefab.
        var particle = Make("Particle", prefabs).AddComponent<ParticleSystem>();
        envir.trees = new GameObject[5];
        // Trees get ids 0 to 4, layer 11 and a height of 2. Rocks get ids 5 to 7, layer 12 and a
        // height of 1.
        for (int i = 0; i < 5; i++) envir.trees[i] = Resource("Tree" + (i + 1), prefabs, "Tree", 11, 2, i, particle);
        envir.rocks = new GameObject[3];
        for (int i = 0; i < 3; i++) envir.rocks[i] = Resource("Rock" + (i + 1), prefabs, "Rock", 12, 1, 5 + i, particle);
        envir.PlayersTree = Make("Wood", prefabs, sx: 0.3f, sy: 0.3f);
        // The player's wood and stone pieces are at 0.3 scale with ids 11 and 12, and they have no
        // collider.
        envir.PlayersTree.AddComponent<InitializeObject>().id = 11;
        Renderer(envir.PlayersTree, "Wood");
        envir.PlayersRock = Make("Stone", prefabs, sx: 0.3f, sy: 0.3f);
        envir.PlayersRock.AddComponent<InitializeObject>().id = 12;
        Renderer(envir.PlayersRock, "Stone");
        // Ids across the prefabs: trees 0 to 4, rocks 5 to 7, these pickups 8 to 10 and 18 to 20,
        // wood 11, stone 12, food and water 13, blocks 14 to 17 and 21. Only 13 is shared.
        envir.pickedObjs = new[]
        {
            Pickup("Medkit", prefabs, 1, 8), Pickup("StonePickup", prefabs, 4, 9), Pickup("WoodPickup", prefabs, 5, 10),
            Pickup("Crystal", prefabs, 6, 18), Pickup("Coal", prefabs, 7, 19), Pickup("Iron", prefabs, 8, 20)
        };
        // The enemies' drops; id 13 is not among the ids that EnviropmentSpaun.Load maps.
        GameObject food = Pickup("Food", prefabs, 2, 13);
        GameObject water = Pickup("Water", prefabs, 3, 13);
        envir.BuildObjects = new GameObject[5];
        // Blocks 1 to 3 get depth 0, block 4 gets depth 1 and block 5 gets depth 2.
        int[] depths = { 0, 0, 0, 1, 2 }, ids = { 14, 15, 16, 17, 21 };
        for (int i = 0; i < 5; i++)
        {
            GameObject block = Make("Block" + (i + 1), prefabs, layer: 13);
            Box(block);
            block.AddComponent<BuildDepth>().Depth = depths[i];
            block.AddComponent<InitializeObject>().id = ids[i];
            block.AddComponent<TextureToSprite>().sprite = Art("Block" + (i + 1));
            // Each block gets its own Block material. Its TextureToSprite and SetTextureFromSprite
            // hold the same sprite object.
            Renderer(block, "Block");
            block.AddComponent<SetTextureFromSprite>().sprite = block.GetComponent<TextureToSprite>().sprite;
            // This ResConnection gets no particle system, unlike those of the trees and rocks.
            block.AddComponent<ResConnection>();
            envir.BuildObjects[i] = block;
        }
        bots.enemys = new[]
        {
            Enemy("Enemy", prefabs, 0, food, water), Enemy("LitleEnemy", prefabs, 1, food, water), Enemy("FlyEnemy", prefabs, 2, food, water)
        };
        // The two walkers also get their own fields, while the flyer is reached only through the
        // array.
        bots.enemy = bots.enemys[0];
        bots.litleEnemy = bots.enemys[1];
        clouds.Clouds = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Clouds are three units wide, and each is given the ground width.
            GameObject cloud = Make("Cloud" + (i + 1), prefabs, sx: 3);
            cloud.AddComponent<CloudMove>().groundWidth = groundWidth;
            Renderer(cloud, "Cloud");
            clouds.Clouds[i] = cloud;
        }

        // The camera's fields.
        bots.player = player;
        bots.PlaceToSpawn = enemies.transform;
        envir.Ground = ground.transform;
        envir.EnviropmentTransform = enviropment.transform;
        envir.player = player.transform;
        envir.timeToSpawn = 10;
        envir.groundWidth = groundWidth;
        envir.groundDepth = groundDepth;
        folow.player = player.transform;
        clouds.player = player.transform;
        clouds.CloudContainer = cloudContainer.transform;
        clouds.groundWidth = groundWidth;
        // SetMaterialTextures gets the same array object that ChangeInstrument holds, not a copy,
        // with one named texture per material in the same order.
        textures.materials = ci.instrumentMaterials;
        textures.textures = new[] { new Texture { name = "Sword" }, new Texture { name = "Axe" }, new Texture { name = "Pickaxe" } };
    }
}
