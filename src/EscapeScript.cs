using UnityEngine;
using UnityEngine.UI;

public class EscapeScript : MonoBehaviour
{
    private SceneScript scene;

    // Use this for initialization
    void Start()
    {
        scene = GameObject.FindObjectOfType<SceneScript>();
    }

    // Update is called once per frame
    void Update()
    {
        // Cancel always leaves for the menu from any scene this is placed in.
        if (Input.GetButtonDown("Cancel"))
        {
            scene.LoadMenu();
        }
    }
}
