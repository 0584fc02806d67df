using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts a point each time the ball touches a court segment on the opposite side from its last
/// touch, and resets on the end-of-court layer.
/// </summary>
public class BallScoreScript : MonoBehaviour
{
    // A minimum amount of time between scoring ticks that adds to score
    public float scoreDelayMin;
    float delay_left;

    //save which side is your side, have incremental score, save highscore for posterity
    int previous_side;
    long best_score;
    long score;

    public ScorePanelControl control;

    // Use this for initialization
    void Start()
    {
        previous_side = 2;
        score = 0;
        best_score = 0;
        control.setText(score.ToString());
        control.setBest(best_score.ToString());
    }

    // Count down the delay between scoring ticks
    void Update()
    {
        if (delay_left > 0.0f)
        {
            delay_left -= Time.deltaTime;
        }
    }

    public int checkSide(int layer)
    {
        // 10-13 left, 14-17 right
        if (layer >= 10 && layer <= 13)
        {
            return 0;
        }
        else if (layer >= 14 && layer <= 17)
        {
            return 1;
        }
        else
        {
            // Layers outside 10-17, including 8, map to the neutral value 2, which never scores.
            return 2; // end of court is 8, so we skip that
        }
    }

    //side 0 is left, 1 is right
    void OnCollisionEnter2D(Collision2D col)
    {
        int layer = col.collider.gameObject.layer;
        int newside = checkSide(layer);

        // Layer 8 banks the run into best_score before clearing, so a run only becomes the best
        // once the ball reaches it.
        if (layer == 8) // resetting
        {
            if (score > best_score)
            {
                best_score = score;
                control.setBest(best_score.ToString());
            }

            // Setting previous_side to 2 lets the first touch on either side score after a reset.
            previous_side = 2;
            score = 0;
        }
        else if (newside != previous_side && newside != 2)
        {
            // The side is recorded even while the delay blocks scoring, so a quick bounce back
            // still needs a real crossing to score.
            previous_side = newside;
            if (delay_left <= 0.0f)
            {
                delay_left = scoreDelayMin;
                ++score;
            }
        }

        control.setText(score.ToString());
    }
}
