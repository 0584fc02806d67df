/*
 * Each frame sets the Image fill amount to the tracked entity's relational health, logging and
 * skipping the frame while no entity is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthTracker : MonoBehaviour {

    public BaseEntity TrackedPlayer;
    public Image content;

    public void setTrackedPlayer(BaseEntity entity) {
        TrackedPlayer = entity;
    }

    void Update() {
        if(TrackedPlayer == null) {
            Debug.Log(name + "Tracked player is null");
            return;
        }

        content.fillAmount = TrackedPlayer.getRelationalHealth();
    }
}
