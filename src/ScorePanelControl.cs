using UnityEngine;
using UnityEngine.UI;

/* This script handles the control of the points overlay which displays in the top left of the
 * battle scene */
public class ScorePanelControl : MonoBehaviour
{
    /* The primary text object on the panel. */
    public Text primary;

    /* The shadow functionality, creates an offset shadow on text to make it look thicc. */
    public Text shadow;

    /* The primary text object for the best score display. */
    [Space(6)]
    public Text best_primary;

    /* The best score text shadow. */
    public Text best_shadow;

    /* Set the primary and shadow text so that it displays to the user. */
    public void setText(string text)
    {
        // Both texts must always match, or the shadow shows a different value from the main text.
        primary.text = text;
        shadow.text = text;
    }

    /* Set the best text value for player best runs. */
    public void setBest(string text)
    {
        // The best score uses its own primary and shadow pair in the same way.
        best_primary.text = text;
        best_shadow.text = text;
    }
}
