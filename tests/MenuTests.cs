/*
 * Drives the menu scenes: boot, the Play, Quit and Continue buttons, level transitions and saved
 * progress unlocking level locks. Button clicks are messages sent through Host.Send, and every
 * scene load takes effect at the next host frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void Boot_loads_the_main_menu()
    {
        SceneManager.LoadScene(0);
        Host.Frame();
        // Build index 0 is the loading scene, which loads MainMenuScene by itself one frame later.
        Assert.Equal("LoadingScene", Scene);
        Host.Frame();
        Assert.Equal("MainMenuScene", Scene);
    }

    [Fact]
    public void Play_clicks_and_loads_build_index_1()
    {
        Load("MainMenuScene");
        Host.Send(Find("Play"), "OnClick");
        Assert.NotNull(Find("Audio_ClickSound"));
        Host.Frame();
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void Quit_quits_other_types_only_click_and_continue_loads_build_index_1()
    {
        Load("MainMenuScene");
        Host.Send(Find("Quit"), "OnClick");
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        // A buttonType of -1 matches no action, so the click may only play its sound: the scene
        // stays and no quit is requested.
        Get<MainMenuButton>("Play").buttonType = -1;
        Host.Send(Find("Play"), "OnClick");
        Host.Frame();
        Assert.Equal("MainMenuScene", Scene);
        Assert.False(Application.quitRequested);
        Host.Send(Find("Continue"), "OnClick");
        Host.Frame();
        Assert.Equal("Level1", Scene);
    }

    [Fact]
    public void Level_button_shows_the_loading_screen_and_loads_its_level()
    {
        Load("MainMenuScene");
        Host.Send(Find("Level3"), "Transition");
        Assert.NotNull(Find("LoadingScreen"));
        Host.Frame();
        Assert.Equal("Level3", Scene);
    }

    [Fact]
    public void Farthest_level_is_kept_after_a_restart_and_unlocks_the_levels_up_to_the_next()
    {
        Load("MainMenuScene");
        // Completing 3 and then 1 must keep 3 as the farthest. DeleteAll then Load drops the
        // memory and rereads the saved file, as a restart would. Levels up to 4 unlock while lock5
        // stays.
        Host.Send(Find("LevelSelect"), "CompleteLevel", 3);
        Host.Send(Find("LevelSelect"), "CompleteLevel", 1);
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Load();
        Load("MainMenuScene");
        Assert.Null(Find("lock2"));
        Assert.Null(Find("lock4"));
        Assert.NotNull(Find("lock5"));
    }

    [Fact]
    public void No_progress_removes_no_lock()
    {
        Load("MainMenuScene");
        // One frame after loading with no saved progress, the lock on level 2 must still be there.
        Host.Frame();
        Assert.NotNull(Find("lock2"));
    }
}
