using UnityEngine;

/// <summary>
/// Spins the object at 20 degrees per second, independent of frame rate.
/// </summary>
public class Rotator : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        transform.Rotate(transform.forward, 20 * Time.deltaTime);
	}
}
