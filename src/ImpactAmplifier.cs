using UnityEngine;

/*
	This script adds a harsh push to whatever it hits
*/
[RequireComponent(typeof(Rigidbody2D))]
public class ImpactAmplifier : MonoBehaviour
{

	private Rigidbody2D body;			// This gameObject Rigidbody that is being used for the pushing.

	public float offset;				// nx offset of the push. Check inspector for more info.
	public float multiplier;			// Force multiplier. Check inspector for more info.
	
	[Space(6)]
	public LayerMask target_layers;     // Layers the amplifier will affect. If collision occurs with a mask not included here, nothing happens.


	void Start ()
	{
		// Find the gameobject's own rigid body
		body = GetComponent<Rigidbody2D>();
	}

	void OnCollisionEnter2D(Collision2D col) {
		// Check if we should actually do anything
		if(onLayerMask(col.collider.gameObject.layer)) {
			// Pushes this body away from the first contact point. Only the direction of the push
			// is used, and its size comes from multiplier.
			Vector2 normal = (Vector2)transform.position - col.contacts[0].point;
			normal.Normalize();
			body.AddForce(normal * multiplier, ForceMode2D.Impulse);
		}
	}

	bool onLayerMask(int layer) {
		// Same test as the bit mask check (1 << layer). Mathf.Pow goes through a float here.
		return (target_layers.value & (int)Mathf.Pow(2,layer)) > 0;
	}
}
