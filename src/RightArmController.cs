/*
 * Pushes the right hand's rigidbody toward a point relative to the hinge body with a force each
 * call: stick input sets the point, and a small input falls back to a resting pose mirrored by
 * facing direction.
 */
using UnityEngine;

public class RightArmController : MonoBehaviour
{
    /// <summary>
    /// A força de repulsão da mão para tentar encosta nos alvos
    /// </summary>
    public float Strength;

    public Transform knife_target;

    public Transform hinge_body;

    public Rigidbody2D moveable;

    public void control(float h, float v, float trigger, bool facing_right)
    {
        moveable.MoveRotation(0);
        
        Vector2 dir = new Vector2(h, v) * 1.8f;
        Vector2 dif = moveable.transform.position - hinge_body.position;

        // A stick of (0.1, 0) scaled by 1.8 has magnitude 0.18, below 0.2, so the resting pose is
        // used.
        if (dir.magnitude < 0.2)
        {
            handleResting(dif, facing_right);
        }
        else
        {
            handleActiveMove(dir, dif, facing_right);
        }
    }
    private void handleResting(Vector2 dif, bool facing_right)
    {
        Vector2 mult = new Vector2(-0.3f, -0.4f) * 1.8f;
        

        if (facing_right == false)
        {
            mult.x *= -1;
        }

        mult -= dif;

        moveable.AddForce(( mult * (Strength/2)) * Time.deltaTime);
    }
    private void handleActiveMove(Vector2 dir, Vector2 dif, bool facing_right)
    {
        dir -= dif;
        moveable.AddForce(dir * Strength * Time.deltaTime);
    }
}
