/*
 * When an opposing player's object on layer 13 or 17 hits this body, spawns a blood particle
 * effect at the contact point. The effect's speed, size and damage weight are scaled by the
 * hitter's estimated speed. Layers decide sides: 14 and above is one side, 13 and below the other,
 * and only layers 10 to 17 count as player layers. The spawned effect is parented to this object
 * and passed to the sibling BleedController, which totals its damage.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class Bleeder : MonoBehaviour {
    private bool side;          // left = false;
    private BleedController bleeding_controller;
    public GameObject blood_spawner;
    public bool ScalesWithSpeed = true;
    public float DamageMultiplier = 1.0f;
    public float BloodMultiplier = 1.0f;

	void Start ()
    {
        side = checkSide(gameObject.layer);
        bleeding_controller = GetComponent<BleedController>();
        if(bleeding_controller == null) {
            Debug.Log("{" + name + "} can bleed but has no bleeding controller.");
        }
    }

    bool isPlayerLayer(int layer) {
        return (layer > 9 && layer < 18);
    }

    /// <summary>
    /// Layers 14 and up return true, and anything 13 or lower returns false, non-player layers
    /// included.
    /// </summary>
    bool checkSide(int layer) {
        return layer > 13;
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        GameObject target = col.collider.gameObject;

        // First check if we are on the other side and are a player
        if(checkSide(target.layer) != side && isPlayerLayer(target.layer)) {

            // Check if the weapon is head or weapon
            if(target.layer == 13 || target.layer == 17) {
                makeBlood(target, col);
            }
        }
    }



    void onTriggerEnter2D(Collider2D col) {

    }

    void makeBlood(GameObject weapon, Collision2D col) {
        VelocityEstimator calculator = weapon.GetComponent<VelocityEstimator>();
        float velocity = 1.0f;
        if(calculator != null && ScalesWithSpeed) {
            // A magnitude of 1 becomes 2.2, then 2.2^1.5 + 0.1 ≈ 3.36. Without an estimator, or
            // with ScalesWithSpeed off, the term stays 1.
            velocity = calculator.getMagnitude() * 2.2f;
            velocity = Mathf.Pow(velocity, 1.5f) + 0.1f;
        }
        float speed_mul = (BloodMultiplier * velocity);
        float damage_mul = (DamageMultiplier * velocity);

        // Instantiate the blood
        GameObject blood = Instantiate(blood_spawner);
        blood.transform.parent = transform;

        // Set position and rotation
        blood.transform.position = col.contacts[0].point;
        // The rotation follows the direction from the contact point to the weapon's position,
        // applied on the X Euler axis with Y fixed at 90.
        Vector2 normal = (Vector2)weapon.transform.position - col.contacts[0].point;
        float angle = Mathf.Atan2(normal.y, normal.x);
        blood.transform.rotation = Quaternion.Euler(Mathf.Rad2Deg * angle, 90, 0);

        // Enable the blood effect
        ParticleSystem system = blood.GetComponent<ParticleSystem>();
        ParticleSystem.EmissionModule emitter = system.emission;
        emitter.enabled = true;

        // Multiply the parameters.
        system.startSpeed *= speed_mul / 4.0f;
        system.startSize = system.startSize * speed_mul;
        blood.SetActive(true);


        // Add the blood to the bleed controller
        if(bleeding_controller != null) {
            // The weight passed on is three times the damage multiplier, e.g. 3.36 × 3 ≈ 10.1 with
            // the default multipliers.
            bleeding_controller.addBleeder(blood, damage_mul * 3.0f);
        }
    }
}
