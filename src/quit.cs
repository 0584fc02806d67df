using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Quits as soon as the object starts, so loading a scene that contains it ends the application.
/// </summary>
public class quit : MonoBehaviour {

    // Use this for initialization
    void Start () {
        Application.Quit();

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
