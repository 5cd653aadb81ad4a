/*
 * Drives the Chef of Level2 through SceneTest's Load, Press, Touch and Throw helpers and reads
 * back the scene's objects. Mouse clicks and touches above the slider band aim the chef, the
 * Cursor and the chef's LineRenderer. A drag that begins inside the band, or the MoveHorizontal
 * axis, moves and flips the chef instead. Space throws one knife at a time. Walls, enemies, traps
 * and the power-up then change the knife's damage, the GameController's BulletCount and which
 * knife prefab the next throw uses.
 */
using System;
using UnityEngine;
using Xunit;

public class ChefTests : SceneTest
{
    /// <summary>
    /// Every test starts from a fresh Level2, because the xUnit constructor runs once per test and
    /// SceneTest's base constructor resets input and PlayerPrefs first.
    /// </summary>
    public ChefTests() => Load("Level2");

    static Vector3 ChefPosition => Find("Chef").transform.position;
    static bool Flipped => Get<SpriteRenderer>("ChefSprite").flipX;

    [Fact]
    public void Click_above_the_slider_aims_the_chef_and_its_line()
    {
        // With an 800 by 600 screen, orthographicSize 5 and the camera at x 0, y 0, one pixel is
        // 10 / 600 world units. So x = (600 - 400) / 60 = 3.33 and y = (450 - 300) / 60 = 2.5, as
        // the next asserts check.
        Input.mousePosition = new Vector3(600, 450);
        Press("mouse0");
        Host.Frame();
        Vector3 cursor = Find("Cursor").transform.position, chef = ChefPosition, up = Find("Chef").transform.up;
        Assert.Equal(3.33f, cursor.x, 2);
        Assert.Equal(2.5f, cursor.y, 2);
        var line = Get<LineRenderer>("Chef").positions;
        // The chef's up vector and the line's first segment must both point along this angle, to
        // three decimals in radians.
        double toCursor = Math.Atan2(cursor.y - chef.y, cursor.x - chef.x);
        Assert.Equal(toCursor, Math.Atan2(up.y, up.x), 3);
        Assert.Equal(toCursor, Math.Atan2(line[1].y - line[0].y, line[1].x - line[0].x), 3);
        // A cursor nearer than the line's length shortens the line to it, frame after frame.
        Input.mousePosition = new Vector3(420, 120);
        Press("mouse0");
        for (int frame = 0; frame < 2; frame++)
        {
            Host.Frame();
            line = Get<LineRenderer>("Chef").positions;
            Assert.Equal(Vector3.Distance(Find("Cursor").transform.position, ChefPosition), Vector3.Distance(line[0], line[1]), 3);
        }
    }

    [Fact]
    public void Click_below_the_slider_does_not_aim()
    {
        // Screen y 10 is inside the slider band, so the click must leave the Cursor at x 0 and its
        // renderer hidden.
        Input.mousePosition = new Vector3(600, 10);
        Press("mouse0");
        Assert.Equal(0, Find("Cursor").transform.position.x);
        Assert.False(Get<SpriteRenderer>("Cursor").enabled);
    }

    [Fact]
    public void MoveHorizontal_moves_the_chef_and_flips_it_to_the_left()
    {
        // Runs 0.5 s of fixed 0.02 s frames to the left and then the same to the right. The chef
        // ends near -0.1 and not back at 0, and the flip follows the sign of the axis each time.
        Input.axes["MoveHorizontal"] = -1;
        Host.Run(0.5f);
        Assert.Equal(-2.4f, ChefPosition.x, 1);
        Assert.True(Flipped);
        Input.axes["MoveHorizontal"] = 1;
        Host.Run(0.5f);
        Assert.Equal(-0.1f, ChefPosition.x, 1);
        Assert.False(Flipped);
    }

    [Fact]
    public void Drag_in_the_slider_band_moves_the_chef_clamped_and_a_touch_above_aims()
    {
        // The band is at screen y 60. Screen x 700 maps to world 5 and x 100 to -5, so both moves
        // land on the clamp at 4 and -4. The flip follows the direction of the drag.
        Touch(TouchPhase.Began, 400, 60);
        Touch(TouchPhase.Moved, 700, 60);
        Assert.Equal(4, ChefPosition.x);
        Assert.False(Flipped);
        Touch(TouchPhase.Moved, 100, 60);
        Assert.Equal(-4, ChefPosition.x);
        Assert.True(Flipped);
        Touch(TouchPhase.Ended, 100, 60);
        // Ending the touch must clear isDrag, so the next touch at y 450 aims instead of dragging.
        Assert.False(Get<PlayerInput>("Chef").isDrag);
        Touch(TouchPhase.Began, 600, 450);
        Assert.Equal(3.33f, Find("Cursor").transform.position.x, 2);
    }

    [Fact]
    public void Touch_that_begins_outside_the_band_does_not_drag()
    {
        // The drag state is decided when the touch begins. This one begins at y 450, so the later
        // move inside the band must leave the chef at x 0.
        Touch(TouchPhase.Began, 600, 450);
        Touch(TouchPhase.Moved, 700, 60);
        Assert.Equal(0, ChefPosition.x);
    }

    [Fact]
    public void Space_throws_one_knife_from_the_muzzle_with_the_throw_sound()
    {
        var knife = Throw();
        Assert.Equal("Knife(Clone)", knife.name);
        Assert.NotNull(Find("Audio_RicoChef_KnifeThrow"));
        // Precision 0 rounds both values to whole numbers, so this only checks that the knife
        // starts at about -3. The checks after it show it climbing above -2 within 0.2 s with its
        // z rotation at 90.
        Assert.Equal(-3.4f, knife.transform.position.y, 0);
        Host.Run(0.2f);
        Assert.True(knife.transform.position.y > -2);
        Assert.Equal(90, knife.transform.rotation.eulerAngles.z, 1);
    }

    [Fact]
    public void No_throw_while_a_knife_flies_or_when_no_knives_are_left()
    {
        // The second press comes while the first knife is still flying, so only one clone must
        // exist.
        Throw();
        Throw();
        Assert.Equal(1, Count("Knife(Clone)"));
        // The trap ends the flying knife. With BulletCount forced to 0, a Fire message sent
        // straight to the chef must still produce no knife.
        Host.Hit(Find("Knife(Clone)"), Find("Trap"));
        Get<GameController>("GameController").BulletCount = 0;
        Host.Send(Find("Chef"), "Fire");
        Host.Run(0.1f);
        Assert.Equal(0, Count("Knife(Clone)"));
    }

    [Fact]
    public void Knife_counts_wall_hits_and_ends_on_an_enemy_pushing_it()
    {
        var knife = Throw();
        var projectile = knife.GetComponent<Projectile>();
        // Each wall hit adds 10 damage, so two hits give 20. A wall hit also plays the spark, the
        // ricochet sound and a camera shake that moves the camera off its rest point at (0, 0,
        // -10).
        Host.Hit(knife, Find("WallLeft"));
        Host.Hit(knife, Find("WallRight"));
        Host.Frame();
        Assert.Equal(20, projectile.m_damage);
        Assert.True(projectile.m_spark.isPlaying);
        Assert.NotNull(Find("Audio_KnifeRicochetSound"));
        Assert.NotEqual(new Vector3(0, 0, -10).ToString(), Find("Main Camera").transform.position.ToString());
        // Hitting the enemy ends the knife at the next frame and pushes the head up at about 1
        // unit/s. BulletCount then reads 2 after one throw, and a new throw is allowed at once.
        Host.Hit(knife, Find("Head"));
        Assert.Equal(1, Get<Rigidbody2D>("Head").velocity.y, 1);
        Host.Frame();
        Assert.Null(Find("Knife(Clone)"));
        Assert.Equal(2, Get<GameController>("GameController").BulletCount);
        Assert.Equal("Knife(Clone)", Throw().name);
    }

    [Fact]
    public void Knife_ends_on_the_seventh_wall_hit_and_on_a_trap()
    {
        var knife = Throw();
        // Six wall hits keep the knife and the seventh ends it. That is 7 × 10 = 70 damage, kept
        // on the Projectile component after the clone is gone.
        for (int i = 0; i < 6; i++) Host.Hit(knife, Find("WallLeft"));
        Host.Frame();
        Assert.NotNull(Find("Knife(Clone)"));
        Host.Hit(knife, Find("WallLeft"));
        Host.Frame();
        Assert.Null(Find("Knife(Clone)"));
        Assert.Equal(70, knife.GetComponent<Projectile>().m_damage);
        // A second thrown knife ends on the trap, and BulletCount reads 1 after two throws.
        Host.Hit(Throw(), Find("Trap"));
        Host.Frame();
        Assert.Equal(1, Get<GameController>("GameController").BulletCount);
    }

    [Fact]
    public void Power_up_arms_the_explosion_knife_for_one_throw()
    {
        var knife = Throw();
        // Entering the PowerUp trigger removes it and leaves BulletCount at 3 after one throw, one
        // more than the 2 a plain throw leaves.
        Host.Enter(knife, Find("PowerUp"));
        Host.Frame();
        Assert.Null(Find("PowerUp"));
        Assert.Equal(3, Get<GameController>("GameController").BulletCount);
        Throw();
        Assert.Equal(1, Count("Knife(Clone)"));
        Host.Hit(knife, Find("Trap"));
        // The explosion knife has to be gained, which shows ExplosionButton, and then enabled,
        // which hides it. Only then does the next throw use ExplosionKnife. Once that knife ends,
        // the following throw is a plain Knife again.
        Host.Send(Find("PickupController"), "GainExplosionKnife");
        Assert.NotNull(Find("ExplosionButton"));
        Host.Send(Find("PickupController"), "EnableExplosionKnief");
        Assert.Null(Find("ExplosionButton"));
        var explosive = Throw();
        Assert.Equal("ExplosionKnife(Clone)", explosive.name);
        Host.Hit(explosive, Find("Trap"));
        Assert.Equal("Knife(Clone)", Throw().name);
    }
}
