/*
 * Eases a time-scale value toward slowest_scale while slowing is on, and back toward 1 while it is
 * off. TimeManager reads this value through getTimeScale.
 */
using UnityEngine;

public class ToggleTimeSlow : MonoBehaviour
{
    public float slowest_scale;
    public float lerp_fraction;

    private bool slowingDown;
    private float current_slow;
    // Use this for initialization
    void Start()
    {
        current_slow = 1.0f;    
    }

    public bool isSlowing()
    {
        return slowingDown;
    }

    public void toggleSlow()
    {
        slowingDown = !slowingDown;
    }

    public void deactivate()
    {
        slowingDown = false;
    }

    public float getTimeScale()
    {
        return current_slow;
    }

    // Update is called once per frame
    void Update()
    {
        if (slowingDown)
        {
            // The smoothing is applied once per frame and ignores frame time. With a slowest_scale
            // of 0.2 and a lerp_fraction of 0.5, the value goes 1, 0.6, 0.4, 0.3 over successive
            // frames.
            current_slow = slowest_scale * lerp_fraction + current_slow * (1 - lerp_fraction);
        }
        else
        {
            current_slow = 1.0f * lerp_fraction + current_slow * (1 - lerp_fraction);
        }
    }
}
