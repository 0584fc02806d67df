/*
 * Shows a row of win tokens. addToken clones win_token, places it at the tracker or one separation
 * past the last token, and parents it here at 0.6 scale. reset destroys all the tokens.
 */
using System.Collections.Generic;
using UnityEngine;

public class WinTracker : MonoBehaviour
{
    private List<GameObject> tokens;

    public bool expandLeft;
    public GameObject win_token;
    public float separation;

    // Use this for initialization
    void Start()
    {
        tokens = new List<GameObject>();
    }

    public void reset()
    {
        foreach (GameObject g in tokens)
        {
            Destroy(g);
        }

        tokens.Clear();
    }

    public void addToken()
    {
        //add token
        GameObject new_token = Instantiate(win_token);

        //position token
        if (tokens.Count == 0)
        {
            new_token.transform.position = this.transform.position;
        }
        else
        {
            // With a separation of 0.5, tokens land at offsets of 0, 0.5 and 1.0 along x from the
            // tracker's position.
            new_token.transform.position = tokens[tokens.Count - 1].transform.position + new Vector3(this.separation, 0.0f, 0.0f);
        }


        // Passing true keeps the world position set above, instead of reinterpreting it relative
        // to this tracker.
        new_token.transform.SetParent(transform, true);
        new_token.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        //save token
        tokens.Add(new_token);
    }
}
