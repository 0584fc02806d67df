/*
 * Pauses by setting Time.timeScale to 0 and showing a message, and resumes by restoring the scale
 * to 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseScreenController : MonoBehaviour {

    public Text pause_text;

    public void activate(string message) {
        Debug.Log("Game paused.");
        Time.timeScale = 0.0f;
        pause_text.text = message;
    }

    public void deactivate() {
        Debug.Log("Game resumed.");
        Time.timeScale = 1.0f;
    }
}
