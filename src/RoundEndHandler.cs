/*
 * Runs the pause after a round is won. startCountdown finds the scene, fight and menu, shows
 * "<alias> wins!" and arms a timer. Update does nothing until then, and after that it counts down
 * by frame time. Once the timer runs out, finishCountdown hides the menus and asks the fight for
 * the next round.
 */
using UnityEngine;

public class RoundEndHandler : MonoBehaviour
{
    public float Duration = 1.5f;

    private bool started;
    private float duration_left;

    private SceneScript scene;
    private FightScript fight;
    private MenuOverlayScript menu;

    public void startCountdown(string alias)
    {
        scene = FindObjectOfType<SceneScript>();
        fight = FindObjectOfType<FightScript>();
        menu = scene.menu_controller;

        started = true;
        duration_left = Duration;

        if (menu != null)
        {
            menu.roundEnd(alias + " wins!");
        }
        else
        {
            Debug.Log("panel is null, cannot properly start countdown");
        }
    }

    public void finishCountdown()
    {
        started = false;
        if (menu != null)
        {
            menu.hideAllScreens();
        }

        if (fight != null)
        {
            fight.nextRound();
        }
    }

    private void Update()
    {
        if (started)
        {
            if (duration_left > 0.0f)
            {
                // The countdown ends on the first frame that finds no time left, so
                // finishCountdown runs one frame after the value drops to zero or below.
                duration_left -= Time.deltaTime;
            }
            else
            {
                finishCountdown();
            }
        }
    }
}
