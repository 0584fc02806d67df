using Assets.Scripts.EntityControllers;
using UnityEngine;
using UnityEngine.UI;

/* This script is in charge of applying all needed information to begin a fight from the
 * arena scene. */
public class ArenaLoadScript : MonoBehaviour
{
    /* Reference to scene script for carrying information from the last scene. */
    SceneScript scene_script;

    /* Reference to fight script to load informaton into an empty fight on start. */
    FightScript fight_script;

    /* Reference to round start handler for counting down and beginning the fight. */
    RoundStartHandler starter;

    /* The background for the scene, takes an image so a scene doesn't have to be made for every
     * background. */
    [Space(6)]
    public Image bg;

    /* The time manager for controlling player time. */
    public TimeManager manager;

    /* Starting position for player one. */
    public Vector2 p1_start;

    /* Starting position for player two. */
    public Vector2 p2_start;

    // Use this for initialization
    void Start()
    {
        // Each lookup returns early on failure, so a missing scene or fight script leaves later
        // fields null and Start throws further down.
        fetchScripts();

        /* Set the background to the one the user selected. */
        bg.sprite = scene_script.getBackgroundSprite();

        /* A reference to each player, created from clones. */
        GameObject p1_body = GameObject.Instantiate(scene_script.getP1());
        // Players are instanced from prefabs held by the scene script, so each fight gets fresh
        // copies.
        GameObject p2_body = GameObject.Instantiate(scene_script.getP2());

        // Positions the first Rigidbody2D found in each player's hierarchy, not the root object.
        movePlayersToStart(p1_body, p2_body);

        PlayerLinkingInformation p1 = p1_body.GetComponent<PlayerLinkingInformation>();
        PlayerLinkingInformation p2 = p2_body.GetComponent<PlayerLinkingInformation>();
        // Linking must go both ways, because distance slowing and the AI read the opponent through
        // their own link.
        p1.linkWithPlayer(p2);
        p2.linkWithPlayer(p1);

        linkHealthBars(p1_body, p2_body);
        linkManaBars(p1_body, p2_body);
        // Time warpers are registered before the round begins so slowing applies from the first
        // frame.
        registerTimeWarpers(p1_body, p2_body);

        fight_script.initializeRound(p1_body.GetComponent<INamedEntity>(), p2_body.GetComponent<INamedEntity>());
        // The round is initialized before the countdown starts, so the countdown runs against set
        // entities.
        starter.startCountdown();
    }

    /* Fetch scripts which will be used in the initialization. */
    private void fetchScripts()
    {
        scene_script = GameObject.FindObjectOfType<SceneScript>();
        if (scene_script == null)
        {
            Debug.Log("Cannot find scene script from the scene.");
            return;
        }

        fight_script = GameObject.FindObjectOfType<FightScript>();
        if (fight_script == null)
        {
            Debug.Log("Cannot find fight script from the scene.");
            return;
        }

        starter = GetComponent<RoundStartHandler>();
    }

    /* Move the players from their origin to their starting embodiment. */
    private void movePlayersToStart(GameObject p1, GameObject p2)
    {
        Rigidbody2D p1_body = p1.GetComponentInChildren<Rigidbody2D>();

        p1_body.transform.position = p1_start;

        Rigidbody2D p2_body = p2.GetComponentInChildren<Rigidbody2D>();

        p2_body.transform.position = p2_start;
    }

    /* Link up player health bars based on player type. */
    private void linkHealthBars(GameObject p1, GameObject p2)
    {
        /* Associate player one with the appropiate health bar (based on player chosen by user) */
        GameObject p1_health_bar = scene_script.getP1HealthBar();
        if (p1_health_bar != null)
        {
            // A bar is only made visible once it has a player to track, which avoids the
            // null-player log each frame.
            p1_health_bar.GetComponent<HealthTracker>().setTrackedPlayer(p1.GetComponent<BaseEntity>());
            p1_health_bar.SetActive(true);
        }
        else
        {
            Debug.Log("{" + name + "} player 1 does not have a health tracker, is this intentional?");
        }

        /* Associate player two with their health bar. */
        GameObject p2_health_bar = scene_script.getP2HealthBar();
        if (p2_health_bar != null)
        {
            p2_health_bar.GetComponent<HealthTracker>().setTrackedPlayer(p2.GetComponent<BaseEntity>());
            p2_health_bar.SetActive(true);
        }
        else
        {
            Debug.Log("{" + name + "} player 2 does not have a health tracker, is this intentional?");
        }
    }

    /* Link up the mana trackers for each player bar. */
    private void linkManaBars(GameObject p1, GameObject p2)
    {
        /* Associate player one with the right mana bar. */
        GameObject p1_mana_bar = scene_script.getP1ManaBar();
        if (p1_mana_bar != null)
        {
            p1_mana_bar.GetComponent<ManaTracker>().setTrackedPlayer(p1.GetComponent<BaseEntity>());
            p1_mana_bar.SetActive(true);
        }
        else
        {
            Debug.Log("{" + name + "} player 1 does not have a mana tracker, is this intentional?");
        }

        /* Associate player two with the right mana bar. */
        GameObject p2_mana_bar = scene_script.getP2ManaBar();
        if (p2_mana_bar != null)
        {
            p2_mana_bar.GetComponent<ManaTracker>().setTrackedPlayer(p2.GetComponent<BaseEntity>());
            p2_mana_bar.SetActive(true);
        }
        else
        {
            Debug.Log("{" + name + "} player 2 does not have a mana tracker, is this intentional?");
        }
    }

    /* Register players who can manipulate the game time used to play the game. */
    private void registerTimeWarpers(GameObject p1, GameObject p2)
    {
        /* Register the player dangerous time slow effect when they are attacked. */
        manager.registerTimeSlow(p1.GetComponentInChildren<DangerTimeSlow>());
        // Both players' slowers are registered with the manager, which combines them.
        manager.registerTimeSlow(p2.GetComponentInChildren<DangerTimeSlow>());

        /* Register the player mana abilities. */
        ToggleTimeSlow p1_slower = p1.GetComponent<ToggleTimeSlow>();
        ToggleTimeSlow p2_slower = p2.GetComponent<ToggleTimeSlow>();
        manager.registerTimeToggler(p1_slower);
        manager.registerTimeToggler(p2_slower);
    }
}
