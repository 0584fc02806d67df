/*
 * Records this object's position every physics step in a ring buffer. It estimates speed as a
 * weighted average of the distances from the current position back to each stored sample. It can
 * also place a trail object at each sample. buffer_size must be positive before Start runs, since
 * the modulo on the write index divides by it.
 */
using UnityEngine;

public class VelocityEstimator : MonoBehaviour {

    public int buffer_size;
    private Vector2[] location_buffer;
    private float[] location_weights;

    public bool UseTrail;
    public GameObject TrailPrefab;
    private GameObject[] Trails;
    private int buffer_position;

	// Use this for initialization
	void Start () {
        buffer_position = 0;
        location_buffer = new Vector2[buffer_size];
        location_weights = new float[buffer_size];

        for(int i = 0; i < buffer_size; i++) {
            location_buffer[i] = Vector2.zero;
            // The weights rise linearly: for buffer_size 4 they are 0.25, 0.5, 0.75 and 1.
            location_weights[i] = (i + 1) / (float)buffer_size;
        }

        if(UseTrail) {
            Trails = new GameObject[buffer_size];
            for(int i = 0; i < buffer_size; i++) {
                Trails[i] = Instantiate(TrailPrefab);
            }
        }
	}

    // Update is called once per frame
    void FixedUpdate() {
        // Set the top of the stack to now
        location_buffer[buffer_position] = transform.position;

        if(UseTrail) {
            Trails[buffer_position].transform.position = transform.position;
        }
        buffer_position = (buffer_position + 1) % buffer_size;

    }

    public float getMagnitude() {
        float magnitude = 0;
        Vector2 now = transform.position;

        for(int i = 0; i < buffer_size; i++) {
            // Offsetting by buffer_position starts at the oldest sample, the next slot to be
            // overwritten. The smallest weight therefore goes to the oldest sample and weight 1 to
            // the newest.
            magnitude += (now - location_buffer[(i + buffer_position) % buffer_size]).magnitude * location_weights[i];
        }

        return magnitude / buffer_size;
    }
}
