using UnityEngine;

/*
	This script is for a specific kick script, the KickCollider has the most minimalistic footprint
	on the player knife. It only switches the kicker on and off.

	This way we can have different types of kicks that are passed to this object.
*/
public class KickInterface : MonoBehaviour {
	public Kicker kicker;

    /// <summary>
    /// Only turns the Kicker component on or off. The Kicker itself decides whether a kick lands.
    /// </summary>
    public void kickEnergize() {
        kicker.enabled = true;
    }

    public void kickDisable() {
        kicker.enabled = false;
    }
}
