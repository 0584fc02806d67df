/*
 * Exposes SceneManager scene loading by name as a public method that other components can call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour {

    public ChangeScene()
    {
    }

    public void changeScene(string name)
    {
        SceneManager.LoadScene(name);
    }
}
