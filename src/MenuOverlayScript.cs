/*
 * Manages four overlay panels: pause, win, round start and round end. pause, roundStart and
 * roundEnd each hide every panel before showing their own, while fightEnd shows the win screen
 * without hiding the others. isPaused records whether the pause panel is up, and togglePause
 * switches between pause and unPause.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOverlayScript : MonoBehaviour
{
    private bool isPaused;

    public PauseScreenController PauseScreen; // Escape Menu
    public WinScreenController WinScreen;
    public RoundStartPanelController RoundStartPanel;
    public RoundEndPanelController RoundEndPanel;

    // Use this for initialization
    void Start()
    {
        isPaused = false;

        if (PauseScreen == null)
        {
            Debug.Log("PauseScreen missing from {" + this.name + "} MenuOverlayScript");
        }
        if (WinScreen == null)
        {
            Debug.Log("WinScreen missing from {" + this.name + "} MenuOverlayScript");
        }
        if (RoundStartPanel == null)
        {
            Debug.Log("RoundStartPanel missing from {" + this.name + "} MenuOverlayScript");
        }
        if (RoundEndPanel == null)
        {
            Debug.Log("RoundEndPanel missing from {" + this.name + "} MenuOverlayScript");
        }
    }

    public bool IsPaused()
    {
        return isPaused;
    }

    /* Set all screens false, good for clearing them all at once. */
    public void hideAllScreens()
    {
        // The null checks let this run with unassigned panels, but roundStart, roundEnd and
        // fightEnd use their panel directly and need it assigned.
        if (PauseScreen != null)
        {
            PauseScreen.gameObject.SetActive(false);
        }
        if (WinScreen != null)
        {
            WinScreen.gameObject.SetActive(false);
        }
        if (RoundStartPanel != null)
        {
            RoundStartPanel.gameObject.SetActive(false);
        }
        if (RoundEndPanel != null)
        {
            RoundEndPanel.gameObject.SetActive(false);
        }
    }

    /* Toggle the pause state of the PauseScreen panel. */
    public void togglePause()
    {
        if (PauseScreen == null)
        {
            Debug.Log("PauseScreen has not been set.");
            // With no pause screen to close, a stale paused flag is cleared and Time.timeScale is
            // set back to 1, so play is not left stopped.
            if (isPaused){
                isPaused = false;
                Debug.Log("PauseScreen has not been set, resetting time scale just in case.");
                Time.timeScale = 1.0f;
            }
            return;
        }

        if (!isPaused)
        {
            pause();
        }
        else
        {
            unPause();
        }
    }

    public void pause()
    {
        isPaused = true;
        hideAllScreens();
        // Here the panel is enabled before activate is called; roundStart and roundEnd call
        // activate first and enable the panel afterwards.
        PauseScreen.gameObject.SetActive(true);
        PauseScreen.activate("Paused");
    }

    public void unPause()
    {
        isPaused = false;
        PauseScreen.deactivate();
        PauseScreen.gameObject.SetActive(false);
    }

    public void roundStart(int round)
    {
        hideAllScreens();
        RoundStartPanel.activate(round);
        RoundStartPanel.gameObject.SetActive(true);
    }

    /* Toggle for end round panel being active. */
    public void roundEnd(string message)
    {
        hideAllScreens();
        RoundEndPanel.activate(message);
        RoundEndPanel.gameObject.SetActive(true);
    }

    /* Toggle for end of fight panel being active. */
    public void fightEnd(string message)
    {
        // This does not call hideAllScreens, so a round panel already shown stays visible under
        // the win screen.
        WinScreen.activate(message);
        WinScreen.gameObject.SetActive(true);
    }
}
