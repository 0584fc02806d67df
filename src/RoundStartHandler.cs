/*
 * Animates the round-start banner. startCountdown finds the scene, fight and menu, has the menu
 * show the banner for fight.current_round and arms a timer. Update then rescales the panel every
 * frame until time runs out, and finishCountdown collapses the panel and deactivates it.
 */
using UnityEngine;

public class RoundStartHandler : MonoBehaviour
{
    public float Duration = 1.5f;

    private bool started;
    private float duration_left;
    private float mid_point;

    private SceneScript scene;
    private FightScript fight;
    private MenuOverlayScript menu;
    private Transform panel;

    public void startCountdown()
    {
        scene = FindObjectOfType<SceneScript>();
        if (scene == null)
        {
            Debug.Log("Cannot start countdown");
        }
        fight = FindObjectOfType<FightScript>();
        menu = scene.menu_controller;
        panel = menu.RoundStartPanel.transform;

        started = true;
        duration_left = Duration;
        mid_point = Duration / 2.0f;
        
        if (menu != null)
        {
            menu.roundStart(fight.current_round - 1);
        }
        else
        {
            Debug.Log("panel is null, cannot properly start countdown");
        }
        
    }

    private void Update()
    {
        if (started)
        {
            //Update animation scale
            if (duration_left > mid_point)
            {
                // With a Duration of 1.5, mid_point is 0.75. At 1.5 left the x scale is 0, at
                // 1.125 it is 0.5 and at 0.75 it is 1, so the panel widens during the first half.
                // During the second half, x and y shrink together from 1 to 0.
                panel.localScale = new Vector3(1.0f - (duration_left - mid_point) / mid_point, 1.0f, 1.0f);
            }
            else
            {
                panel.localScale = new Vector3(duration_left / mid_point, duration_left / mid_point, 1.0f);
            }
            
            if (duration_left > 0.0f)
            {
                duration_left -= Time.deltaTime;
            }
            else
            {
                finishCountdown();
            }
        }
    }

    public void finishCountdown()
    {
        panel.localScale = new Vector3(0.0f, 0.0f, 0.0f);

        started = false;
        if (menu != null)
        {
            menu.RoundStartPanel.gameObject.SetActive(false);
        }
    }
}
