using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailTimeScale : MonoBehaviour
{
    private TrailRenderer trail_renderer;
    private float base_time;

    // Use this for initialization
    void Start()
    {
        trail_renderer = GetComponent<TrailRenderer>();
        base_time = trail_renderer.time;
    }

    // Update is called once per frame
    void Update()
    {
        // The trail is longest when time is slowest and has zero length when timeScale is 1; for
        // example, a timeScale of 0.25 gives 0.75 times the base length.
        trail_renderer.time = (1.0f - Time.timeScale) * base_time;
    }
}
