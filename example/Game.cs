/*
 * Builds every scene and prefab of the game in code rather than in the engine's editor. Setup
 * fills the layer table, the build list and one builder delegate per scene name, and makes the
 * projectile prefab; Program calls it before loading the first scene. Builders create objects
 * through Make, which puts a new object in the active scene under an optional parent. Body, Solid
 * and Sprite then add physics and drawing parts to it. Level lays out what the lid level and the
 * chef levels share, and LidLevel and ChefLevel add their own parts on top. Setup, Audio and Knife
 * hand templates to Host.Prefab, which takes them out of the scene so that only their copies
 * appear.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the engine's project files would hold, built in code: the layers, the build list, a builder
/// for each scene and the prefabs. The program and the tests both start from here.
/// </summary>
public static class Game
{
    public static void Setup()
    {
        // A layer's number is its index here, so Default is 0, Wall 1 and Enemy 2; NameToLayer
        // gives -1 for any name not in this list.
        LayerMask.layers = new[] { "Default", "Wall", "Enemy" };
        // Build index is the position in this list: LoadingScene is index 0, the scene Program
        // loads first, and MainMenuScene is 5.
        SceneManager.buildList = new[] { "LoadingScene", "Level1", "Level2", "Level3", "Level4", "MainMenuScene" };
        SceneManager.builders["LoadingScene"] = () => Make("LoadingSceneManagement").AddComponent<LoadingSceneManagement>();
        SceneManager.builders["MainMenuScene"] = MainMenu;
        SceneManager.builders["Level1"] = LidLevel;
        // The chained assignment gives Level2, Level3 and Level4 the same ChefLevel builder, so
        // those three scenes are built alike.
        SceneManager.builders["Level2"] = SceneManager.builders["Level3"] = SceneManager.builders["Level4"] = ChefLevel;
        // The lid's projectile, which Player loads from Resources.
        var projectile = Body(Make("Projectile", tag: "Projectile"), gravity: 1);
        projectile.AddComponent<NewProjectile>();
        Make("Trail", parent: projectile).AddComponent<TrailRenderer>();
        // Removes the projectile and its Trail child from the scene's objects and registers the
        // projectile under this Resources path.
        Host.Prefab(projectile, "Prefabs/Projectile");
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        // The constructor has already added the object to Host.objects before the initializer sets
        // tag and activeSelf, so an inactive object stays listed, but GameObject.Find and the
        // frame calls skip it.
        var made = new GameObject(name) { tag = tag, activeSelf = active };
        // SetParent keeps the world pose, so only the localPosition set next makes x and y
        // relative to the parent: Muzzle at (0, 0.6) under the chef at (0, -4) ends at world (0,
        // -3.4).
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    // A body with a collider; frozen where it must not move when a projectile ends on it.
    static GameObject Body(GameObject made, float gravity = 0, RigidbodyConstraints2D frozen = RigidbodyConstraints2D.None)
    {
        var body = made.AddComponent<Rigidbody2D>();
        body.gravityScale = gravity;
        body.constraints = frozen;
        made.AddComponent<Collider2D>();
        return made;
    }

    static GameObject Solid(string name, float x, float y, string tag)
    {
        // FreezeAll zeroes both velocity components and the spin on every physics step, so a solid
        // stays where it was made even if its velocity is set.
        var made = Body(Make(name, x, y, tag), frozen: RigidbodyConstraints2D.FreezeAll);
        // The tag doubles as the layer name: Wall gives layer 1, while a tag missing from the
        // layer table gives -1.
        made.layer = LayerMask.NameToLayer(tag);
        return made;
    }

    static GameObject Sprite(GameObject made, float width, float height)
    {
        made.AddComponent<SpriteRenderer>().size = new Vector2(width, height);
        return made;
    }

    static void Audio()
    {
        var prefab = Make("Audio");
        prefab.AddComponent<AudioSource>();
        // The AudioSource object becomes a prefab that the controller keeps in audioPrefab;
        // MainMenu and Level both call this, so every scene they build gets its own controller.
        Make("AudioController").AddComponent<AudioController>().audioPrefab = Host.Prefab(prefab);
    }

    static void MainMenu()
    {
        Audio();
        string[] buttons = { "Play", "Continue", "Quit" };
        // The loop index becomes buttonType, so Play is 0, Continue 1 and Quit 2; reordering the
        // array changes each button's type.
        for (int type = 0; type < buttons.Length; type++)
        {
            var button = Make(buttons[type]);
            button.AddComponent<Button>();
            button.AddComponent<MainMenuButton>().buttonType = type;
        }
        var levelSelect = Make("LevelSelect");
        levelSelect.AddComponent<PlayerProgressSave>();
        var locks = levelSelect.AddComponent<LevelLoadManager>();
        // Reflection gives each public field of LevelLoadManager a new object named after that
        // field; a public field whose type cannot hold a GameObject would make SetValue throw.
        foreach (var field in typeof(LevelLoadManager).GetFields()) field.SetValue(locks, Make(field.Name));
        for (int level = 1; level <= 4; level++)
        {
            var button = Make("Level" + level);
            button.AddComponent<Button>();
            button.AddComponent<SceneTransitioner>().sceneToTransitionTo = "Level" + level;
        }
        Make("LoadingController").AddComponent<LoadingController>().loadingScreen = Make("LoadingScreen", active: false);
    }

    static void Level(bool lid)
    {
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<LoadNext>();
        var controller = Make("GameController");
        controller.AddComponent<GameController>().BulletCount = 3;
        controller.AddComponent<ScreenShake>().beShakedObject = camera;
        controller.AddComponent<RestartLevel>();
        Audio();
        Make("InGameCanvas").AddComponent<Canvas>();
        var ui = Make("UICanvas");
        ui.AddComponent<Canvas>();
        Make("EnemyCount", parent: ui).AddComponent<Text>();
        var player = Make("Player", 0, -4).AddComponent<Player>();
        // Matches the single enemy built below.
        player.enemyCount = 1;
        // Only the lid level lets Player shoot; the chef levels pass false.
        player.isAbleToShoot = lid;
        Sprite(Make("Lid", parent: player.gameObject), 1, 0.3f);
        Solid("WallLeft", -7, 0, "Wall");
        Solid("WallRight", 7, 0, "Wall");
        Solid("Ground", 0, -5, "Ground");
        Solid("Trap", 3, -4.5f, "Trap");
        // Head sits 0.6 above the enemy root, at world (0, 2.6), and Body at the root's (0, 2);
        // each part gets its own Enemy, with isBody telling them apart.
        var enemy = Make("Enemy", 0, 2);
        foreach (var name in new[] { "Head", "Body" })
        {
            var part = Body(Make(name, 0, name == "Head" ? 0.6f : 0, "Enemy", enemy));
            part.layer = LayerMask.NameToLayer("Enemy");
            var logic = part.AddComponent<Enemy>();
            logic.isBody = name == "Body";
            logic.m_deathParticle = part.AddComponent<ParticleSystem>();
            part.AddComponent<MovingEnemy>();
        }
    }

    static void LidLevel()
    {
        Level(true);
        var tutorial = Make("Tutorial");
        var steps = tutorial.AddComponent<ClickToDestroy>();
        steps.part1 = Make("Panel1", parent: tutorial, active: false);
        steps.part2 = Make("Panel2", parent: tutorial, active: false);
        steps.part3 = Make("Panel3", parent: tutorial, active: false);
        steps.part4 = Make("Panel4", parent: tutorial, active: false);
    }

    static GameObject Knife(string name)
    {
        var knife = Body(Make(name, tag: "Projectile"));
        var projectile = knife.AddComponent<Projectile>();
        projectile.speed = 10;
        projectile.magnitude = 50;
        projectile.m_trail = Make("TrailHolder", parent: knife).AddComponent<TrailRenderer>();
        projectile.m_spark = Make("Spark", parent: knife).AddComponent<ParticleSystem>();
        projectile.m_sparkWord = Make("SparkWord", parent: knife).AddComponent<ParticleSystem>();
        // Without a path the knife is not registered in Resources, so it is reached only through
        // the returned reference.
        return Host.Prefab(knife);
    }

    static void ChefLevel()
    {
        Level(false);
        var chef = Body(Make("Chef", 0, -4, "player"));
        chef.AddComponent<LineRenderer>();
        var input = chef.AddComponent<PlayerInput>();
        var bunker = chef.AddComponent<BunkerController>();
        input.player = chef;
        // One sprite object serves as both PlayerInput.playerSprite and
        // BunkerController.m_spriteHold.
        input.playerSprite = bunker.m_spriteHold = Sprite(Make("ChefSprite", parent: chef), 1, 1);
        bunker.m_muzzle = Make("Muzzle", 0, 0.6f, parent: chef).transform;
        bunker.normalProjectile = bunker.m_projectile = Knife("Knife");
        input.touchCursor = Sprite(Make("Cursor"), 0.3f, 0.3f);
        input.touchCursor.GetComponent<SpriteRenderer>().enabled = false;
        input.slider = Sprite(Make("Slider", 0, -4), 8, 1);
        input.deadZoneVertical = 0.2f;

        var pickups = Make("PickupController").AddComponent<PickupController>();
        pickups.pickup1 = Body(Make("PowerUp", 2, 1, "explosionPowerUp"));
        pickups.explosionButton = Make("ExplosionButton", active: false).AddComponent<Button>();
        pickups.explosionKnife = Knife("ExplosionKnife");
        // Added after Host.Prefab to the same template object, so Instantiate copies this
        // component too.
        pickups.explosionKnife.AddComponent<ExplosiveProjectile>();

        Body(Make("Obstacle", -3, 1)).AddComponent<MovingObstacle>();
        var platform = Sprite(Body(Make("Platform", -2, -1)), 2, 0.5f).AddComponent<MovingPlatform>();
        // The platform starts at x -2, between its ends at -5 and 1, all at y -1.
        platform.end1 = Make("PlatformEnd1", -5, -1).transform;
        platform.end2 = Make("PlatformEnd2", 1, -1).transform;
        // The center sits one unit below the platform, at (4, -1).
        Make("RotatingPlatform", 4, 0).AddComponent<RotatePlatform>().center = Make("PlatformCenter", 4, -1).transform;

        var barrel = Body(Make("Barrel", 5, -4));
        barrel.AddComponent<Animator>();
        barrel.AddComponent<DestroyWithProjectile>().isExplosive = true;
        Make("BarrelPiece1", -0.3f, 0, parent: barrel, active: false);
        Make("BarrelPiece2", 0.3f, 0, parent: barrel, active: false);
        // The only prop here with gravity scale 1; Body's default of 0 keeps the other props from
        // falling.
        Body(Make("Crate", -5, -4), gravity: 1).AddComponent<ExplodeOnDestruction>();
        Body(Make("Debris", 1, 3)).AddComponent<DestroyOnGround>();
        Body(Make("Rubble", -1, 3)).AddComponent<DestroyWhenFall>();
        Make("Target", 6, 2).AddComponent<Health>().maxHealth = 30;
    }
}
