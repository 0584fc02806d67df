/*
 * Holds a weapon's damage value and an ignore flag. The flag starts set, resetDamageDealt clears
 * it, and setIgnoreDamage sets it again.
 */
using UnityEngine;

public class WeaponCollisionHandler : MonoBehaviour
{
    public float damage;
    private bool ignoreDamage;

    // Use this for initialization
    void Start()
    {
        ignoreDamage = true;
    }

	public float getDamage()
    {
        return damage;
    }

    public bool getIgnoreDamage()
    {
        return ignoreDamage;
    }

    public void setIgnoreDamage()
    {
        Debug.Log("Damage has been received.");
        ignoreDamage = true;
    }

    public void resetDamageDealt()
    {
        Debug.Log("Damage has been reseted.");
        ignoreDamage = false;
    }
}
