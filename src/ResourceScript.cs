using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends the game back to the menu, either at once or after a countdown given in seconds.
/// </summary>
public class ResourceScript : MonoBehaviour
{
    public SceneScript scene;
    public float cooldown;
    private float cur_cooldown;
    // Use this for initialization
    void Start()
    {
        cur_cooldown = cooldown;

        //if there is no cooldown, then it is a one time thing
        if (cooldown == 0.0f)
        {
            scene.LoadMenu();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Once cur_cooldown drops to zero or below, this check keeps LoadMenu from being called
        // again.
        if (cur_cooldown > 0.0)
        {
            cur_cooldown -= Time.deltaTime;
            if (cur_cooldown <= 0.0)
            {
                scene.LoadMenu();
            }
        }
    }
}
