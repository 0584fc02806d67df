using UnityEngine;

public class CameraFetcher : MonoBehaviour
{
    /* A necessary function for updating the canvas when loading into a new scene. */
    void OnLevelWasLoaded()
    {
        // Runs on every scene load because the main camera differs per scene; a canvas without a
        // camera would not render in camera space.
        Canvas thisCanvas = GetComponent<Canvas>();

        thisCanvas.worldCamera = Camera.main;
        if (thisCanvas.worldCamera == null)
        {
            Debug.LogError("Camera could not be found for canvas.");
        }
    }
}
