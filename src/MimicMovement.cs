using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns the body toward the target's z rotation plus an offset by setting its angular velocity.
/// The speed is proportional to the remaining gap.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class MimicMovement : MonoBehaviour
{
    private Rigidbody2D body;
    public Transform target;
    public float follow_angle_offset;

    public float speed = 10000.0f;
    public float scaling_factor_offset = 5.0f;

    // Use this for initialization
    void Start() {
        body = GetComponent<Rigidbody2D>();

        // With no target set, the object follows itself and only the offset drives it.
        if(target == null) {
            target = transform;
        }
    }

    // Update is called once per frame
    void Update() {
        // Check if the knife is on the left side of 90
        if(transform.rotation.eulerAngles.y < 90) {
            rotateTowardsTarget(clipAngle(transform.rotation.eulerAngles.z), clipAngle(target.rotation.eulerAngles.z + follow_angle_offset));
        }
        else {
            rotateMirroredTowardsTarget(clipAngle(transform.rotation.eulerAngles.z), clipAngle(target.rotation.eulerAngles.z + follow_angle_offset));
        }
    }

    // Scale angles down to standard angle overflows.
    float clipAngle(float angle) {

        // Maps the angle into the range -180 to 180, for example 270 becomes -90.
        while(angle > 180) {
            angle -= 360;
        }
        while(angle < -180) {
            angle += 360;
        }

        return angle;
    }

    void rotateTowardsTarget(float origin, float target) {
        if(getPositiveDistance(origin, target) < getNegativeDistance(origin, target)) {

            // Adding the offset keeps a small push even at a zero gap, so the turn keeps
            // correcting. For a 90 degree gap with offset 5, scale is 95 / 360, about 0.26.
            float scale = (getPositiveDistance(origin, target) + scaling_factor_offset) / 360;
            // Time.deltaTime × 70 cancels out the frame rate. At 70 fps the factor is 1.
            body.angularVelocity = speed * scale * Time.deltaTime * 70;
        }
        else {

            float scale = (getNegativeDistance(origin, target) + scaling_factor_offset) / 360;
            body.angularVelocity = -speed * scale * Time.deltaTime * 70;
        }
    }

    void rotateMirroredTowardsTarget(float origin, float target) {
        if(getPositiveDistance(origin, target) < getNegativeDistance(origin, target)) {
            float scale = (getPositiveDistance(origin, target) + scaling_factor_offset) / 360;
            body.angularVelocity = -speed * scale * Time.deltaTime * 70;
        }
        else {
            float scale = (getNegativeDistance(origin, target) + scaling_factor_offset) / 360;
            body.angularVelocity = speed * scale * Time.deltaTime * 70;
        }
    }

    /* Getting the distance of two degree spots on the unit circle */
    float getPositiveDistance(float a, float b) {
        // Distance where we would use positive forces
        if(b > a) {
            // Counter-clockwise gap from a to b. This and the negative gap add up to 360, for
            // example 6 and 354.
            return (b - a); // 6, from origin { 3, 9 => 9 - 3
        }
        else {
            return (180 -a) + (180 + b); // 6 from target { -3, -9 => 180 - -3 + (180 + -9) => 183 + 171 }
        }
    }

    /* Getting the distance of two degree spots on the unit circle */
    float getNegativeDistance(float a, float b) {
        if(b < a) {
            return (a - b);
        }
        // Clockwise gap when b is not below a. For example a = -3, b = 9 gives 180 - 3 + 171 =
        // 348.
        return 180 + a + (180 - b);

    }
}
