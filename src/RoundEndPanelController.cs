/*
 * Writes the same message into two Text fields, a primary text and a shadow copy. It logs instead
 * of writing when either field is unassigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundEndPanelController : MonoBehaviour
{
    public Text primary, shadow;

    // Use this for initialization
    void Start()
    {
        // Start only logs missing references, and activate still writes to whichever text is set.
        if (primary == null)
        {
            Debug.Log("{" + this.name + "} Primary Text object is null.");
        }
        if (shadow == null)
        {
            Debug.Log("{" + this.name + "} Shadow Text object is null.");
        }
    }

    public void activate(string message)
    {
        if (shadow != null)
        {
            shadow.text = message;
        }
        else
        {
            Debug.Log("{" + this.name + "} no shadow.");
        }

        if (primary != null)
        {
            primary.text = message;
        }
        else
        {
            Debug.Log("{" + this.name + "} no primary.");
        }
    }
}
