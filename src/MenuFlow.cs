/*
 * Forwards menu choices to the scene's SceneScript, which does the actual loading. If that
 * reference is missing, each change method first tries to find it again. These searches are
 * limited by sceneSearchCooldown, and if the script is still missing the request is dropped.
 */
using UnityEngine;
using UnityEngine.UI;

/*
	This script essentially makes the game switch to the wanted pages and scenes in question.
*/

public class MenuFlow : MonoBehaviour
{
    /* Find the scene script for scene navigation purposes */
    private SceneScript scene;
    public float sceneSearchCooldown;
    private float cur_cooldown;

    void Start() {
        scene = FindObjectOfType<SceneScript>();
    }

    void Update() {
        if(cur_cooldown > 0.0f) {
            cur_cooldown -= Time.deltaTime;
        }
    }

    /// <summary>
    /// The cooldown is set before searching, so with sceneSearchCooldown at 2 a failed search
    /// blocks the next one for two seconds of frame time.
    /// </summary>
    private void attemptSceneReload() {
        if(cur_cooldown <= 0.0f) {
            cur_cooldown = sceneSearchCooldown;

            Debug.Log("Scene not found, attempting to find it.");
            scene = FindObjectOfType<SceneScript>();
            if(scene == null) {
                Debug.Log("Scene search yielded no results.");
            }
        }
    }

    /// <summary>
    /// The second null check covers the cases where the cooldown skipped the search or the search
    /// found nothing.
    /// </summary>
    public void changeToPvp() {
        if(scene == null) {
            attemptSceneReload();
        }
        if(scene != null) {
            scene.loadPVP();
        }
    }

    public void changeToPvc() {
        if(scene == null) {
            attemptSceneReload();
        }
        if(scene != null) {
            scene.loadPVC();
        }
    }
    public void changeToPvs()
    {
        if (scene == null)
        {
            attemptSceneReload();
        }
        if (scene != null)
        {
            scene.LoadPVS();
        }
    }

    public void changeToFootball() {
        if(scene == null) {
            attemptSceneReload();
        }
        if(scene != null) {
            scene.LoadFootball();
        }
    }
    
    public void changeToScene(string scene_name) {
        if(scene == null) {
            attemptSceneReload();
        }
        if(scene != null) {
            scene.changeToScene(scene_name);
        }
    }
}
