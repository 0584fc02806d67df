/*
 * Walks the front end through the shared GameTest loop: menu modes, map and slide carousels, the
 * arena's round start, and quitting. Tests wait 96 frames (1.6 s) to reach the menu and 66 frames
 * (1.1 s) for each faded change. They check the active scene name and the components found in it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/* The start and menu, map selection, how to play, the round start, quitting. */
public class StartTests : GameTest
{
    /// <summary>
    /// Each row gives a menu button, the second fighter's name, how many health and mana bars
    /// exist, and the arena scene. Football, for example, has no health bars and two mana bars.
    /// </summary>
    [Theory]
    [InlineData("changeToPvp", "Player2", 2, 2, "Arena")]
    [InlineData("changeToPvc", "Player2_AI", 2, 2, "Arena")]
    [InlineData("changeToPvs", "Sandbag", 1, 1, "Arena")]
    [InlineData("changeToFootball", "Player2", 0, 2, "ArenaFootball")]
    public void Each_menu_mode_sets_its_fighters_and_bars_and_opens_its_arena(string button, string second, int health_bars, int mana_bars, string arena)
    {
        Run(1.6f);
        Assert.Equal("Menu", Scene);

        typeof(MenuFlow).GetMethod(button).Invoke(Find<MenuFlow>(), null);
        SceneScript scene = Find<SceneScript>();
        Assert.Equal("Player1", scene.getP1().name);
        Assert.Equal(second, scene.getP2().name);
        // Each non-null bar adds 1, so the sum counts the bars that are set.
        Assert.Equal(health_bars, (scene.getP1HealthBar() != null ? 1 : 0) + (scene.getP2HealthBar() != null ? 1 : 0));
        Assert.Equal(mana_bars, (scene.getP1ManaBar() != null ? 1 : 0) + (scene.getP2ManaBar() != null ? 1 : 0));

        Run(1.1f);
        Assert.Equal("MapSelector", Scene);
        Engine.Press("Submit");
        Run(1.1f);
        Assert.Equal(arena, Scene);
    }

    [Fact]
    public void The_menu_keeps_an_item_selected_with_the_selector_beside_it()
    {
        Run(1.7f);
        EventSystem events = Find<EventSystem>();
        Assert.Same(At("Menu/PvP"), events.currentSelectedGameObject);
        Assert.Equal(At("Menu/PvP").transform.position.x - 2, At("Selector").transform.position.x);
    }

    [Fact]
    public void The_carousel_wraps_both_ways_and_submit_opens_the_arena_on_the_chosen_map()
    {
        Run(1.6f);
        Find<MenuFlow>().changeToPvp();
        Run(1.1f);
        MapSelector selector = Find<MapSelector>();
        // Moving the carousel to y 3 and calling initDistances again puts map 1 at that height, so
        // its later positions are measured from there.
        selector.transform.position = new Vector3(0, 3, 0);
        selector.initDistances();
        Assert.Equal(3, selector.maps[1].rectTransform.position.y);

        // Each move holds the axis for 6 frames and releases it for 6 more. Holding left centres
        // map 2, the first right centres map 0, and a second right ends on the Bridge map.
        Engine.HoldAxis("Horizontal", -1);
        Run(0.1f);
        Assert.Equal(0, selector.target_positions[2].x);
        Engine.HoldAxis("Horizontal", 0);
        Run(0.1f);
        Engine.HoldAxis("Horizontal", 1);
        Run(0.1f);
        Assert.Equal(0, selector.target_positions[0].x);
        Engine.HoldAxis("Horizontal", 0);
        Run(0.1f);
        Engine.HoldAxis("Horizontal", 1);
        Run(0.1f);
        Engine.HoldAxis("Horizontal", 0);

        Engine.Press("Submit");
        Run(1.1f);
        Assert.Equal("Arena", Scene);
        Assert.Equal("Bridge", Find<ArenaLoadScript>().bg.sprite.name);
    }

    [Fact]
    public void Cancel_in_map_selection_goes_back_to_the_menu()
    {
        Run(1.6f);
        Find<MenuFlow>().changeToPvp();
        Run(1.1f);
        Engine.Press("Cancel");
        Run(0.6f);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void The_slideshow_goes_back_to_the_menu_past_either_end()
    {
        Run(1.6f);
        Find<MenuFlow>().changeToScene("HowToPlay");
        Run(1.1f);
        Assert.Equal("HowToPlay", Scene);
        HowToPlayController slides = Find<HowToPlayController>();
        // As with the maps, slide 1 follows the carousel to y 3. Two Submits centre slide 2.
        slides.transform.position = new Vector3(0, 3, 0);
        slides.initDistances();
        Assert.Equal(3, slides.slides[1].rectTransform.position.y);
        for (int i = 0; i < 2; i++)
        {
            Engine.Press("Submit");
            Run(0.1f);
        }
        Assert.Equal(0, slides.target_positions[2].x);
        // A third Submit past the last slide returns to the menu, and so does holding left on the
        // first slide.
        Engine.Press("Submit");
        Run(0.6f);
        Assert.Equal("Menu", Scene);

        Find<MenuFlow>().changeToScene("HowToPlay");
        Run(1.1f);
        Engine.HoldAxis("Horizontal", -1);
        Run(0.6f);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void Cancel_leaves_how_to_play_for_the_menu()
    {
        Run(1.6f);
        Find<MenuFlow>().changeToScene("HowToPlay");
        Run(1.1f);
        Engine.Press("Cancel");
        Run(0.6f);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void The_arena_spawns_links_and_tracks_both_fighters_and_shows_round_one()
    {
        Run(1.6f);
        Find<MenuFlow>().changeToPvp();
        Run(1.1f);
        Engine.Press("Submit");
        Run(1.1f);

        PlayerController p1 = Fighter("Player1");
        PlayerController p2 = Fighter("Player2");
        // The fighters spawn at x −3 and 3, and each one's linking information points at the
        // other's centre of weight.
        Assert.Equal(-3, p1.CenterOfWeight.position.x);
        Assert.Equal(3, p2.CenterOfWeight.position.x);
        Assert.Same(p2.CenterOfWeight, p1.GetComponent<PlayerLinkingInformation>().getOtherBody());
        Assert.Same(p1.CenterOfWeight, p2.GetComponent<PlayerLinkingInformation>().getOtherBody());

        SceneScript scene = Find<SceneScript>();
        Assert.Same(p1, scene.P1HealthBar.GetComponent<HealthTracker>().TrackedPlayer);
        Assert.Same(p2, scene.P2HealthBar.GetComponent<HealthTracker>().TrackedPlayer);
        Assert.Same(p2, scene.P2ManaBar.GetComponent<ManaTracker>().TrackedPlayer);
        TimeManager manager = Find<TimeManager>();
        Assert.Contains(p2.time_slow, manager.time_toggles);
        Assert.Contains(p1.GetComponentInChildren<DangerTimeSlow>(), manager.bullet_times);
        Assert.Equal(1, Find<FightScript>().current_round);

        RoundStartPanelController banner = scene.menu_controller.RoundStartPanel;
        Assert.True(banner.round_panels[0].activeInHierarchy);
        Assert.False(banner.round_panels[1].activeSelf);
        // The banner is partly scaled in at first, still partly scaled 48 frames later, and
        // inactive after 42 frames more.
        Assert.InRange(banner.transform.localScale.x, 0.01f, 0.99f);
        Run(0.8f);
        Assert.InRange(banner.transform.localScale.y, 0.01f, 0.99f);
        Run(0.7f);
        Assert.False(banner.gameObject.activeSelf);
    }

    [Fact]
    public void The_exit_button_quits()
    {
        Run(1.6f);
        Find<CloseGame>().Close();
        // Close sets the engine's quit flag without any scene change.
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void The_quit_scene_quits_as_it_starts()
    {
        Run(1.6f);
        // Loading the Quit scene sets the quit flag within 66 frames.
        Find<MenuFlow>().changeToScene("Quit");
        Run(1.1f);
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void ChangeScene_loads_a_scene_without_a_fade()
    {
        Run(1.6f);
        // changeScene is active after a single step, unlike MenuFlow's changes, which the other
        // tests wait 66 frames for.
        Find<ChangeScene>().changeScene("HowToPlay");
        Run(Scenes.Frame);
        Assert.Equal("HowToPlay", Scene);
    }
}
