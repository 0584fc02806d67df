/*
 * Holds one player's body, knife and head, plus a reference to the opponent's instance so callers
 * can fetch the opponent's parts. Each getter logs and returns null while no link exists.
 */
using UnityEngine;

public class PlayerLinkingInformation : MonoBehaviour {
    public Rigidbody2D COW;
    public Transform knife;
    public Transform head;

    /// <summary>
    /// Set by linkWithPlayer. Links are one-way, so each player must be linked to the other
    /// separately.
    /// </summary>
    private PlayerLinkingInformation other;
    
    	// Use this for initialization
	void Start () {
	    	
	}

    public void linkWithPlayer(PlayerLinkingInformation information) {
        other = information;
    }

    private bool checkForNullLink() {
        if(other == null) {
            Debug.Log("Cannot fetch other players information.");
            return true;
        }
        return false;
    }

    public Transform getOtherHead() {
        if(checkForNullLink()) {
            return null;
        }
        return other.head;
    }

    public Transform getOtherKnife() {
        if(checkForNullLink()) {
            return null;
        }
        return other.knife;
    }

    public Rigidbody2D getOtherBody() {
        if(checkForNullLink()) {
            return null;
        }
        return other.COW;
    }
}
