using UnityEngine;

/// <summary>
/// Builds a round from the scene's player prefabs. All setup happens in Start, so every dependency
/// must already exist in the scene when this object starts.
/// </summary>
public class FootballLoadScript : MonoBehaviour {

    private SceneScript scene_script;
    private FightScript fight_script;
    private RoundStartHandler starter;

    [Space(6)]
    public TimeManager manager;
    
    public Vector2 p1_start;
    public Vector2 p2_start;
	
	// Use this for initialization
	void Start () {
        // Must run first, since every later step reads scene_script, fight_script or starter. If a
        // lookup fails it only logs, and Start then throws on the first null reference.
        fetchScripts();

        // Spawn the usual players probably
        GameObject p1_instance = Instantiate(scene_script.getP1());
        GameObject p2_instance = Instantiate(scene_script.getP2());

        // Move them on to the positions provided in the inspector
        movePlayersToStart(p1_instance, p2_instance);

        // Link the players with each other
        PlayerLinkingInformation p1_link = p1_instance.GetComponent<PlayerLinkingInformation>();
        PlayerLinkingInformation p2_link = p2_instance.GetComponent<PlayerLinkingInformation>();
        // Linking is set in both directions, so each player can query the other's head, knife and
        // body.
        p1_link.linkWithPlayer(p2_link);
        p2_link.linkWithPlayer(p1_link);

        // Link HUD Elements to players
        linkHealthBars(p1_instance, p2_instance);
        linkManaBars(p1_instance, p2_instance);

        // Pacify both players before starting
        Debug.Log("Pacifying players");
        // Both players are pacified before the countdown starts, so neither can act until the
        // round begins.
        p1_instance.GetComponent<BaseEntity>().pacify();
        p2_instance.GetComponent<BaseEntity>().pacify();

        // Register all time relevant script with the time manager
        registerTimeWarpers(p1_instance, p2_instance);

        // Disable the hats because we're not using them.
        disableHats(p1_instance, p2_instance);

        // Tell the fight script to set things up when the time comes.
        fight_script.initializeRound(p1_instance.GetComponent<BaseEntity>(), p2_instance.GetComponent<BaseEntity>());

        // Send the start signal.
        starter.startCountdown();
	}

    /// <summary>
    /// Stops at the first missing script, so a missing SceneScript also leaves fight_script and
    /// starter unset.
    /// </summary>
    void fetchScripts() {
        scene_script = FindObjectOfType<SceneScript>();
        if(scene_script == null) {
            Debug.Log("Cannot find scene script from the scene.");
            return;
        }

        fight_script = FindObjectOfType<FightScript>();
        if(fight_script == null) {
            Debug.Log("Cannot find fight script from the scene.");
            return;
        }

        starter = GetComponent<RoundStartHandler>();
    }

    void movePlayersToStart(GameObject p1, GameObject p2) {
        // Only the first Rigidbody2D found in the hierarchy is moved, not the root object.
        var body = p1.GetComponentInChildren<Rigidbody2D>();
        body.gameObject.transform.position = p1_start;

        body = p2.GetComponentInChildren<Rigidbody2D>();
        body.gameObject.transform.position = p2_start;
    }

    /// <summary>
    /// A missing bar is allowed and only logged, so scenes without HUD still load. A bar that is
    /// present must carry a HealthTracker.
    /// </summary>
    void linkHealthBars(GameObject p1, GameObject p2) {
        var bar = scene_script.getP1HealthBar();
        if(bar != null) {
            // Setup and reenable the game object
            bar.GetComponent<HealthTracker>().setTrackedPlayer(p1.GetComponent<BaseEntity>());
            bar.SetActive(true);
        }
        else {
            Debug.Log("{" + name + "} player 1 does not have a health tracker, is this intentional?");
        }

        bar = scene_script.getP2HealthBar();
        if(bar != null) {
            // Setup and reenable the game object
            bar.GetComponent<HealthTracker>().setTrackedPlayer(p2.GetComponent<BaseEntity>());
            bar.SetActive(true);
        }
        else {
            Debug.Log("{" + name + "} player 2 does not have a health tracker, is this intentional?");
        }
    }

    void linkManaBars(GameObject p1, GameObject p2) {
        var bar = scene_script.getP1ManaBar();
        if(bar != null) {
            bar.GetComponent<ManaTracker>().setTrackedPlayer(p1.GetComponent<BaseEntity>());
            bar.SetActive(true);
        }
        else {
            Debug.Log("{" + name + "} player 1 does not have a mana tracker, is this intentional?");
        }

        bar = scene_script.getP2ManaBar();
        if(bar != null) {
            bar.GetComponent<ManaTracker>().setTrackedPlayer(p2.GetComponent<BaseEntity>());
            bar.SetActive(true);
        }
        else {
            Debug.Log("{" + name + "} player 2 does not have a mana tracker, is this intentional?");
        }
    }

    /// <summary>
    /// Assumes each player has a DangerTimeSlow child and a ToggleTimeSlow on the root. Whatever
    /// GetComponent returns is passed to the manager without a check.
    /// </summary>
    void registerTimeWarpers(GameObject p1, GameObject p2) {
        // Danger time slow is on the regular time slow bodies
        manager.registerTimeSlow(p1.GetComponentInChildren<DangerTimeSlow>());
        manager.registerTimeSlow(p2.GetComponentInChildren<DangerTimeSlow>());

        // Toggle time slow is on the player game objects
        var p1_slower = p1.GetComponent<ToggleTimeSlow>();
        var p2_slower = p2.GetComponent<ToggleTimeSlow>();
        manager.registerTimeToggler(p1_slower);
        manager.registerTimeToggler(p2_slower);
    }

    /// <summary>
    /// Throws if a player has no TriggerSeparator child.
    /// </summary>
    void disableHats(GameObject p1, GameObject p2) {
        GameObject trigger = p1.GetComponentInChildren<TriggerSeparator>().gameObject;
        trigger.SetActive(false);
        trigger = p2.GetComponentInChildren<TriggerSeparator>().gameObject;
        trigger.SetActive(false);
    }
}
