using UnityEngine;

/// <summary>
/// Sends the Cancel button to the scene's pause.
/// </summary>
public class SceneInput : MonoBehaviour {
    private bool isPaused;
    private SceneScript scene;

    // Use this for initialization
    void Start() {
        scene = FindObjectOfType<SceneScript>();
        if(scene == null) {
            Debug.LogWarning("{" + name + "} SceneInput cannot find scene script, thus cannot function properly.");
        }
    }

    // Update is called once per frame
    void Update() {

        if(Input.GetButtonDown("Cancel")) {
            // If no SceneScript was found in Start, this throws whenever Cancel is pressed.
            scene.pause();
        }

    }
}
