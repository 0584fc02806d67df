using Assets.Scripts;
using UnityEngine;

//A class to contain id information for asynched timers
/// <summary>
/// A countdown that calls TimedBlock.timeIsUp with its id when it ends; it can repeat.
/// </summary>
public class Timer
{
    public float time { get; private set; }
    public bool loops { get; private set; }

    private int id;

    private TimedBlock target;

    private float orig_time;

    private bool triggered;


    public Timer(int id, float time, bool loops, TimedBlock listener)
    {
        this.id = id;
        target = listener;
        orig_time = time;
        this.time = time;
        this.loops = loops;
        triggered = false;
    }

    /// <summary>
    /// This must be called once per frame by its owner, and it counts down on scaled time.
    /// </summary>
    public void update()
    {
        time -= Time.deltaTime;
        if (time <= 0.0f && !triggered)
        {
            target.timeIsUp(this.id);
            if (loops)
            {
                // Setting the time back to the original length, not adding it on, loses any
                // overshoot, so repeats drift a little later each time.
                this.time = orig_time;
            }
            else
            {
                triggered = true;
            }
        }
    }
    
}
