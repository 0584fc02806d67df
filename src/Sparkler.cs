/*
 * Turns on the sparkle particle emission when a collider on layer 13 or 17 hits this object. A
 * coroutine switches the emission off again 0.1 seconds later. Emission is disabled at Start, so
 * the sparkle stays off until the first such hit.
 */
using UnityEngine;
using System.Collections;

public class Sparkler : MonoBehaviour {
    public Transform sparkle;

	// Use this for initialization
	void Start () {
        var emitter = sparkle.GetComponent<ParticleSystem>().emission;
        emitter.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}


    void OnCollisionEnter2D(Collision2D col) {
        
        if(col.collider.gameObject.layer == 13 || col.collider.gameObject.layer == 17) {
            ParticleSystem.EmissionModule emitter = sparkle.GetComponent<ParticleSystem>().emission;
            emitter.enabled = true;

            StartCoroutine(stopSparkles());
        }
    }

    IEnumerator stopSparkles() {

        yield return new WaitForSeconds(0.1f);
        ParticleSystem.EmissionModule emitter = sparkle.GetComponent<ParticleSystem>().emission;
        emitter.enabled = false;
    }
}
