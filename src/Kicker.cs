using UnityEngine;

/*
	This is the normal type kick that can be activated by blocking.
	The kick sends a really strong force to the other entity.
*/

public class Kicker : MonoBehaviour {

    /// <summary>
    /// Layers above 13 are the right side.
    /// </summary>
    bool side;      // left = false;
    public bool LaunchRight;
    public PlayerLinkingInformation information;


    void Start () {
        side = checkSide(gameObject.layer);
	}

    // Helper functions
    bool isPlayerLayer(int layer) {
        return (layer > 9 && layer < 18);
    }

    bool checkSide(int layer) {
        return layer > 13;
    }

    // Inherited function from MonoBehaviour
    void OnCollisionEnter2D(Collision2D col) {
        // Error checking first
        if(information.getOtherBody() == null) {
            Debug.Log("No enemy COE defined for kicker!");
            return;
        }
        // Unity still sends collision callbacks to disabled behaviours, so this check is what
        // gates the kick.
        if(!this.enabled) {
            return;
        }

        // First check if we are on the other side
        if(checkSide(col.collider.gameObject.layer) != side && isPlayerLayer(col.collider.gameObject.layer)) {
			Debug.Log("Kick activated");
            if(LaunchRight) {
                // The impulse pushes the opponent toward negative x. The two directions use
                // different lift, 15 against 5.
                information.getOtherBody().AddForce(new Vector2(-100.0f, 15.0f), ForceMode2D.Impulse);
            }
            else {
                information.getOtherBody().AddForce(new Vector2(100.0f, 5.0f), ForceMode2D.Impulse);
            }
        }
    }
}
