/*
 * Quits the application through Application.Quit, then writes a log line.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseGame : MonoBehaviour {

    public CloseGame(){

    }
    public void Close() {
        Application.Quit();
        Debug.Log("Toimii");
    }
}
