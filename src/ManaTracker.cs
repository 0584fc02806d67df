/*
 * Each frame, copies the tracked entity's relational time-slow value into an Image's fillAmount,
 * so the bar shows that value. ArenaLoadScript assigns the entity through setTrackedPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ManaTracker : MonoBehaviour
{
    public BaseEntity TrackedPlayer;

    public Image content;

    public void setTrackedPlayer(BaseEntity entity)
    {
        TrackedPlayer = entity;
    }

    // Update is called once per frame
    void Update()
    {
        if (TrackedPlayer == null)
        {
            Debug.Log(name + "Tracked player is null");
            return;
        }
        float mana = TrackedPlayer.getRelationalTimeSlow();

        content.fillAmount = mana;
    }
}
