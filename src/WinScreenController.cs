/*
 * Writes the same message to the win text and to its shadow text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WinScreenController : MonoBehaviour {
    public Text WinText;
    public Text WinShadow;

    public void activate(string text) {
        WinText.text = text;
        WinShadow.text = text;
    }
}
