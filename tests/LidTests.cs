/*
 * Runs Level1 through SceneTest. The player's lid tilts with the Horizontal axis and fires one
 * projectile at a time on space, hiding the lid while the projectile exists. Hits on walls, the
 * ground, traps and enemies decide when the projectile ends and what it leaves behind. A separate
 * tutorial advances one panel per click and then removes itself.
 */
using UnityEngine;
using Xunit;

public class LidTests : SceneTest
{
    public LidTests() => Load("Level1");

    static bool LidShows => Get<SpriteRenderer>("Lid").enabled;

    [Fact]
    public void Lid_tilts_up_to_80_degrees_and_fires_a_projectile_that_leaves_its_trail_on_an_enemy()
    {
        Input.axes["Horizontal"] = 1;
        Host.Run(2);
        // Two seconds of full right tilt stop at 280 degrees, which is -80 as an Euler angle, so
        // the tilt is limited to 80 degrees.
        Assert.Equal(280, Find("Player").transform.rotation.eulerAngles.z, 1);
        Press("space");
        Host.Frame();
        var projectile = Find("Projectile(Clone)");
        Assert.NotNull(projectile);
        Assert.False(LidShows);
        Host.Hit(projectile, Find("Head"));
        // The projectile pushes the enemy's head at over 90 units/s. Over the next two frames it
        // is removed, leaves a previousTrail object and lets the lid show again. The next shot
        // removes that trail.
        Assert.True(Vector3.Distance(Get<Rigidbody2D>("Head").velocity, new Vector3()) > 90);
        Host.Frame();
        Assert.Null(Find("Projectile(Clone)"));
        Assert.NotNull(Find("previousTrail"));
        Host.Frame();
        Assert.True(LidShows);
        Press("space");
        Assert.NotNull(Find("Projectile(Clone)"));
        Assert.Null(Find("previousTrail"));
    }

    [Fact]
    public void Lid_fires_again_only_once_its_projectile_is_gone()
    {
        Press("space");
        var projectile = Find("Projectile(Clone)");
        // Thirteen wall hits keep the projectile and block a second shot, and the fourteenth ends
        // it at the next frame.
        for (int i = 0; i < 13; i++) Host.Hit(projectile, Find("WallLeft"));
        Press("space");
        Assert.Equal(1, Count("Projectile(Clone)"));
        Host.Hit(projectile, Find("WallLeft"));
        Host.Frame();
        Assert.Equal(0, Count("Projectile(Clone)"));
        Press("space");
        // On the ground the projectile lasts between 0.4 and 0.5 s. A trap ends it at the next
        // frame.
        Host.Hit(Find("Projectile(Clone)"), Find("Ground"));
        Host.Run(0.4f);
        Assert.NotNull(Find("Projectile(Clone)"));
        Host.Run(0.1f);
        Assert.Null(Find("Projectile(Clone)"));
        Press("space");
        Host.Hit(Find("Projectile(Clone)"), Find("Trap"));
        Host.Frame();
        Assert.Equal(0, Count("Projectile(Clone)"));
        Press("space");
        Assert.Equal(1, Count("Projectile(Clone)"));
        // The last wall hit ends it even on a wall without a body to push.
        var bare = new GameObject("BareWall") { tag = "Wall" };
        bare.AddComponent<Collider2D>();
        for (int i = 0; i < 14; i++) Host.Hit(Find("Projectile(Clone)"), bare);
        Host.Frame();
        Assert.Equal(0, Count("Projectile(Clone)"));
    }

    [Fact]
    public void Each_click_shows_the_next_tutorial_panel_and_after_the_fourth_all_show_and_it_goes()
    {
        Press("mouse0");
        Assert.NotNull(Find("Panel1"));
        Press("mouse0");
        Press("mouse0");
        // After three clicks the in-game canvas is drawn at order 1. The fourth click swaps Panel3
        // for Panel4 and moves the UI canvas to the front.
        Assert.Equal(1, Get<Canvas>("InGameCanvas").sortingOrder);
        Press("mouse0");
        Assert.Null(Find("Panel3"));
        Assert.NotNull(Find("Panel4"));
        Assert.Equal(0, Get<Canvas>("InGameCanvas").sortingOrder);
        Assert.Equal(1, Get<Canvas>("UICanvas").sortingOrder);
        // The fifth click shows all the panels again, and the Tutorial object goes between 1.9 and
        // 2 s later.
        Press("mouse0");
        Assert.NotNull(Find("Panel1"));
        Assert.NotNull(Find("Panel3"));
        Host.Run(1.9f);
        Assert.NotNull(Find("Tutorial"));
        Host.Run(0.1f);
        Assert.Null(Find("Tutorial"));
    }
}
