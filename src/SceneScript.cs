/*
 * Holds the player, bar and win-tracker objects for each game mode and handles moving between
 * scenes. Each load method hides the menu, starts a battle, and copies the chosen objects into the
 * private fields that the getters return. It also stores the scene name that startFight will open
 * later and fades out to the MapSelector scene. Scene changes go through changeToScene, which
 * unpauses the menu before fading, and OnLevelWasLoaded fades back in.
 */
using Assets.Scripts.EntityControllers;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneScript : MonoBehaviour
{
    public FightScript fight;

    [Space(6)]
    public GameObject Player1;
    public GameObject Player2;
    public GameObject Player2_AI;
    public GameObject Sandbag;

    [Space(6)]
    public GameObject P1HealthBar;
    public GameObject P2HealthBar;
    public GameObject P1ManaBar;
    public GameObject P2ManaBar;

    [Space(6)]
    public WinTracker win_tracker_1;
    public WinTracker win_tracker_2;

    [Space(6)]
    public MenuOverlayScript menu_controller;

    private string selected_game_mode;
    /// <summary>
    /// These fields are set only by the load methods, so the getters return null until one of them
    /// has run. A mode that leaves a bar null makes its getter return null for that side.
    /// </summary>
    private GameObject p1, p2, health_bar_1, health_bar_2, mana_bar_1, mana_bar_2;
    private Sprite bg;

    public FadeController fader;

    public GameObject getP1HealthBar()
    {
        return health_bar_1;
    }

    public GameObject getP2HealthBar()
    {
        return health_bar_2;
    }

    public GameObject getP1ManaBar()
    {
        return mana_bar_1;
    }

    public GameObject getP2ManaBar()
    {
        return mana_bar_2;
    }

    public GameObject getP1()
    {
        return p1;
    }

    public GameObject getP2()
    {
        return p2;
    }

    void OnLevelWasLoaded()
    {
        fader.fadeIn(0.5f);
    }

    /// <summary>
    /// Calls fight.restartBattle, then reopens the current scene by name through changeToScene.
    /// </summary>
    public void reloadFight()
    {
        fight.restartBattle();
        reloadScene();
    }

    public void reloadScene()
    {
        changeToScene(SceneManager.GetActiveScene().name);
    }

    public void setBackground(Sprite bg)
    {
        this.bg = bg;
    }

    public Sprite getBackgroundSprite()
    {
        return bg;
    }

    public void loadPVP()
    {
        hideMenu();
        fight.initializeBattle(3, win_tracker_1, win_tracker_2);
        p1 = Player1;
        p2 = Player2;
        health_bar_1 = P1HealthBar;
        health_bar_2 = P2HealthBar;
        mana_bar_1 = P1ManaBar;
        mana_bar_2 = P2ManaBar;
        selected_game_mode = "Arena";
        fader.fadeOutTo("MapSelector", 1.0f);
    }

    public void loadPVC()
    {
        hideMenu();
        fight.initializeBattle(3, win_tracker_1, win_tracker_2);
        p1 = Player1;
        p2 = Player2_AI;
        health_bar_1 = P1HealthBar;
        health_bar_2 = P2HealthBar;
        mana_bar_1 = P1ManaBar;
        mana_bar_2 = P2ManaBar;
        selected_game_mode = "Arena";
        fader.fadeOutTo("MapSelector", 1.0f);
    }

    /// <summary>
    /// Passes 1 rather than 3 to initializeBattle and leaves the Sandbag side without health or
    /// mana bars.
    /// </summary>
    public void LoadPVS()
    {
        hideMenu();
        fight.initializeBattle(1, win_tracker_1, win_tracker_2);
        p1 = Player1;
        p2 = Sandbag;
        health_bar_1 = P1HealthBar;
        health_bar_2 = null;
        mana_bar_1 = P1ManaBar;
        mana_bar_2 = null;
        selected_game_mode = "Arena";
        fader.fadeOutTo("MapSelector", 1.0f);
    }

    /// <summary>
    /// Football mode keeps both mana bars but no health bars, and it picks ArenaFootball as the
    /// scene that startFight will open.
    /// </summary>
    public void LoadFootball()
    {
        hideMenu();
        fight.initializeBattle(3, win_tracker_1, win_tracker_2);
        p1 = Player1;
        p2 = Player2;
        health_bar_1 = null;
        health_bar_2 = null;
        mana_bar_1 = P1ManaBar;
        mana_bar_2 = P2ManaBar;
        selected_game_mode = "ArenaFootball";
        fader.fadeOutTo("MapSelector", 1.0f);
    }

    /// <summary>
    /// Clears the tokens from both win trackers and deactivates all four bar objects, then fades to
    /// the Menu scene over half a second.
    /// </summary>
    public void LoadMenu()
    {
        win_tracker_1.reset();
        win_tracker_2.reset();
        hideMenu();
        P1HealthBar.SetActive(false);
        P2HealthBar.SetActive(false);
        P1ManaBar.SetActive(false);
        P2ManaBar.SetActive(false);
        fader.fadeOutTo("Menu", 0.5f);
    }

    /// <summary>
    /// Opens the scene stored by the most recent load method. Before any load method has run,
    /// selected_game_mode is still null.
    /// </summary>
    public void startFight()
    {
        changeToScene(selected_game_mode);
    }

    public void pause()
    {
        if (menu_controller != null)
        {
            menu_controller.togglePause();
        }
        else
        {
            Debug.LogError("{" + this.name + "} cannot pause, MenuController has not been set.");
        }
    }

    public void showVictory(INamedEntity winner)
    {
        menu_controller.fightEnd(winner.getName() + " wins!");
    }

    public void hideMenu()
    {
        menu_controller.hideAllScreens();
    }

    public void changeToScene(string sceneToChangeTo)
    {
        menu_controller.unPause();
        fader.fadeOutTo(sceneToChangeTo, 1.0f);
    }
}
