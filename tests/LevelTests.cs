/*
 * Checks Level2's scripted objects and one Level4 transition by loading a scene and stepping the
 * host. The checks cover enemies that patrol, fall and count down to the next level, moving
 * obstacles and platforms, barrels, crates and debris, damage on the Target, camera shake,
 * one-shot sound objects, and the R reload that keeps PlayerPrefs. Each test loads its own scene,
 * because the SceneTest constructor resets state before every test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void Enemy_patrols_falls_when_hit_and_is_removed_on_the_ground()
    {
        Load("Level2");
        var head = Find("Head");
        // After 0.9 s the head has moved past x 0.8, and 0.5 s later it is back to the left: the
        // patrol turned round.
        Host.Run(0.9f);
        float right = head.transform.position.x;
        Assert.True(right > 0.8f);
        Host.Run(0.5f);
        Assert.True(head.transform.position.x < right);
        // A knife hit makes the body fall below y 1.5 in half a second. The head's later ground
        // hit plays its particles and removes it within 1 s.
        Host.Hit(Throw(), head);
        Host.Run(0.5f);
        Assert.True(Get<Enemy>("Body").isHit);
        Assert.True(Find("Body").transform.position.y < 1.5f);
        Host.Hit(head, Find("Ground"));
        Assert.True(head.GetComponent<ParticleSystem>().isPlaying);
        Host.Run(1);
        Assert.Null(Find("Head"));
        // The enemy count is still 1 after the head is gone, so only the body's ground hit lowers
        // it, as the next test shows.
        Assert.Equal(1, Get<Player>("Player").enemyCount);
    }

    [Fact]
    public void Body_lowers_the_enemy_count_once()
    {
        Load("Level2");
        // Two ground hits on the same body must lower the count from 1 to 0 and not to -1.
        Host.Hit(Find("Body"), Find("Ground"));
        Host.Hit(Find("Body"), Find("Ground"));
        Assert.Equal(0, Get<Player>("Player").enemyCount);
    }

    [Fact]
    public void Enemy_count_shows_and_no_enemies_left_loads_the_next_level()
    {
        Load("Level2");
        Assert.Equal("1", Get<Text>("EnemyCount").text);
        Get<Player>("Player").enemyCount = 0;
        // Two frames are needed: the first sees the count at 0 and asks for a load, and the second
        // runs the pending scene load.
        Host.Frame();
        Host.Frame();
        Assert.Equal("Level3", Scene);
    }

    [Fact]
    public void Next_level_after_level_4_is_build_index_0()
    {
        Load("Level4");
        Get<LoadNext>("Main Camera").LoadNextLevel();
        Host.Frame();
        Assert.Equal("LoadingScene", Scene);
    }

    [Fact]
    public void Obstacle_patrols_platform_moves_between_its_ends_and_another_orbits()
    {
        Load("Level2");
        Host.Run(1);
        // About 1 s after loading the obstacle is at x -2. After 150 more frames of 0.02 s, about
        // 3 s, it is at -3.
        Assert.Equal(-2, Find("Obstacle").transform.position.x, 1);
        float least = 0, most = -9;
        for (int i = 0; i < 150; i++)
        {
            Host.Frame();
            var x = Find("Platform").transform.position.x;
            // Clamp(least, -9, x) keeps the smaller of least and x, and Clamp(most, x, 9) the
            // larger of most and x. Over 3 s this records the platform's range, which must span -4
            // to 0 within 0.1.
            least = Mathf.Clamp(least, -9, x);
            most = Mathf.Clamp(most, x, 9);
        }
        Assert.Equal(-3, Find("Obstacle").transform.position.x, 1);
        Assert.InRange(least, -4.1f, -3.9f);
        Assert.InRange(most, -0.1f, 0.1f);
        // The rotating platform stays exactly 1 unit from its centre. Its z rotation rounds to 42
        // degrees at this point, since precision 0 compares whole degrees.
        Assert.Equal(1, Vector3.Distance(Find("RotatingPlatform").transform.position, Find("PlatformCenter").transform.position), 3);
        Assert.Equal(42, Find("RotatingPlatform").transform.rotation.eulerAngles.z, 0);
    }

    [Fact]
    public void Barrel_explodes_and_lets_go_of_its_pieces_crate_falls_and_debris_goes_on_the_ground()
    {
        Load("Level2");
        var barrel = Find("Barrel");
        // Hitting the ground sets the explosion animation and plays its sound at once, and also
        // unparents the pieces at once. The barrel itself goes within 0.5 s while its pieces stay.
        Host.Hit(barrel, Find("Ground"));
        Assert.True(barrel.GetComponent<Animator>().bools["isExplosion"]);
        Assert.NotNull(Find("Audio_RicoChef_Explosion"));
        Assert.Null(Find("BarrelPiece1").transform.parent);
        Host.Run(0.5f);
        Assert.Null(Find("Barrel"));
        Assert.NotNull(Find("BarrelPiece2"));

        var crate = Find("Crate");
        Host.Run(0.5f);
        // The crate is held at exactly y -4 until a knife hits it. Then it falls below -5 within 1
        // s and is removed within 0.5 s more.
        Assert.Equal(-4, crate.transform.position.y);
        Host.Hit(Throw(), crate);
        Host.Run(1);
        Assert.True(crate.transform.position.y < -5);
        Host.Run(0.5f);
        Assert.Null(Find("Crate"));

        Host.Hit(Find("Debris"), Find("Ground"));
        Host.Hit(Find("Rubble"), Find("Ground"));
        // On the ground, Rubble is removed at the next frame, while Debris lasts one frame longer
        // and is gone within 0.1 s more.
        Host.Frame();
        Assert.Null(Find("Rubble"));
        Assert.NotNull(Find("Debris"));
        Host.Run(0.1f);
        Assert.Null(Find("Debris"));
    }

    [Fact]
    public void Damage_lowers_health_and_at_0_the_target_is_removed()
    {
        Load("Level2");
        // Damage arrives as a string argument. 20 leaves 10 health, so the Target starts at 30,
        // and 10 more reaches 0 and removes it within 0.12 s.
        Host.Send(Find("Target"), "TakeDamage", "20");
        Host.Frame();
        Assert.Equal(10, Get<Health>("Target").currentHealth);
        Assert.False(Get<Health>("Target").isDead);
        Host.Send(Find("Target"), "TakeDamage", "10");
        Host.Run(0.12f);
        Assert.Null(Find("Target"));
    }

    [Fact]
    public void Shake_jitters_the_camera_and_settles_back()
    {
        Load("Level2");
        Get<ScreenShake>("GameController").TriggerShake(0.1f, 0.5f);
        Host.Frame();
        // One frame after the shake starts the camera is off (0, 0, -10). By 0.2 s later it is
        // back there to the last digit.
        Assert.NotEqual(0, Vector3.Distance(Find("Main Camera").transform.position, new Vector3(0, 0, -10)));
        Host.Run(0.2f);
        Assert.Equal(0, Vector3.Distance(Find("Main Camera").transform.position, new Vector3(0, 0, -10)));
        // A camera on a moved parent settles back where the parent took it.
        var rig = new GameObject("Rig");
        Find("Main Camera").transform.SetParent(rig.transform);
        rig.transform.position = new Vector3(5, 0);
        Get<ScreenShake>("GameController").TriggerShake(0.1f, 0.5f);
        Host.Run(0.2f);
        Assert.Equal(0, Vector3.Distance(Find("Main Camera").transform.position, new Vector3(5, 0, -10)));
    }

    [Fact]
    public void Each_sound_plays_on_its_own_object_removed_when_it_ends()
    {
        Load("Level2");
        Get<AudioController>("AudioController").ClickSound();
        Get<AudioController>("AudioController").ClickSound();
        // Each call makes its own sound object, so two calls give two. Both are removed once 0.52
        // s have passed.
        Assert.Equal(2, Count("Audio_RicoChef_ButtonClick"));
        Assert.True(Get<AudioSource>("Audio_RicoChef_ButtonClick").isPlaying);
        Host.Run(0.52f);
        Assert.Equal(0, Count("Audio_RicoChef_ButtonClick"));
    }

    [Fact]
    public void R_reloads_the_level_and_keeps_saved_progress()
    {
        Load("Level2");
        // SetInt without Save is only in memory. Keeping the 2 across the reload shows that
        // reloading a scene leaves PlayerPrefs alone.
        PlayerPrefs.SetInt("FarthestLevelCompleted", 2);
        Find("Chef").transform.position = new Vector3(3, -4);
        Press("r");
        Host.Frame();
        Assert.Equal(0, Find("Chef").transform.position.x);
        Assert.Equal("Level2", Scene);
        Assert.Equal(2, PlayerPrefs.GetInt("FarthestLevelCompleted", 0));
    }
}
