using Assets.Scripts.EntityControllers;
using UnityEngine;

/* This script works with the round start and end handlers to relay all round start and end
 * information to the panel. */
[RequireComponent(typeof(RoundStartHandler))]
[RequireComponent(typeof(RoundEndHandler))]
public class ArenaFlowScript : MonoBehaviour
{
    /* Private references to round start and end handlers. */
    RoundStartHandler start;
    RoundEndHandler end;

    /* Initialize and find start and end handlers. */
    void Start()
    {
        // RequireComponent ensures both handlers exist, so these null checks only matter if the
        // attributes are removed.
        start = GetComponent<RoundStartHandler>();
        if (start == null)
        {
            Debug.Log("{" + this.name + "} cannot find start handler, starting effects will not be visible.");
        }

        end = GetComponent<RoundEndHandler>();
        if (end == null)
        {
            Debug.Log("{" + this.name + "} cannot find end handler, ending effects will not be visible.");
        }
    }

    /* Begin the round start countdown. */
    public void startRound()
    {
        start.startCountdown();
    }

    /* Begin the round end countdown with the name of the winner. */
    public void endRound(INamedEntity winner)
    {
        // Only the winner's name reaches the end panel.
        end.startCountdown(winner.getName());
    }
}
