/*
 * Keeps one panel object per round and shows only the one at the given index. It hides all of them
 * first so that no earlier round's text stays visible.
 */
using UnityEngine;

public class RoundStartPanelController : MonoBehaviour
{
    public GameObject[] round_panels;

    // Use this for initialization
    void Start()
    {
	
	}

    private void hideAllRoundPanels()
    {
        foreach (GameObject g in round_panels)
        {
            g.SetActive(false);
        }
    }

    public void activate(int index)
    {
        hideAllRoundPanels();
        // An index at or past the array length, or an empty slot, leaves every panel hidden and
        // only logs a message.
        if (index >= round_panels.Length)
        {
            Debug.Log("Cannot display round text, round index {" + index + "} is greater than the size of the round panel array {" + round_panels.Length + "}.");
            return;
        }

        if (round_panels[index] == null)
        {
            Debug.Log("Cannot display round text, stored GameObject is null");
            return;
        }

        round_panels[index].SetActive(true);
    }
}
