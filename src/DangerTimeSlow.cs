using Assets.Scripts.EntityControllers;
using UnityEngine;

/* This script handles the slow down of time when a player approaches another player, based on
 * distance. This means that there are three distances to manipulate namely the distance to start
 * the slow down and the minimum amount of time passing as a multiplier. */
public class DangerTimeSlow : MonoBehaviour
{
    /* Player linking information for tracking the distance to another player. */
    public PlayerLinkingInformation information;

    /* The distance from the opposite player for our player to start being slowed down. */
    [Space(6)]
    public float starting_distance;

    /* Distance away from the other player to start the danger time slow. */
    public float ending_distance;

    /* The amount of relative time passing that the player should be stopped at. */
    public float final_slow_down;

    /* The current amount of slow down on this player. */
    public float current_slow_down = 1.0f;

    // Update is called once per frame
    void Update()
    {
        if (information.getOtherKnife() == null)
        {
            current_slow_down = 1.0f;
            return;
        }
        // Distance is measured from this object to the opponent's knife.
        float distance = Vector2.Distance(information.getOtherKnife().position, transform.position);

        /* Determine whats going on based on distance. */
        if (distance < starting_distance)
        {
            current_slow_down = final_slow_down;
        }
        else if (distance < ending_distance && distance > starting_distance)
        {
            /* Scale the change amount based on distance. */
            current_slow_down = (1.0f - final_slow_down) *
                Mathf.Pow((distance - starting_distance) / (ending_distance - starting_distance), 2.0f) +
                final_slow_down;
        }
        else
        {
            current_slow_down = 1.0f;
        }
    }
}
