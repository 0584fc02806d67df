/*
 * Stagger motion: start records a direction sign and sets triggered, stop clears it, and
 * handleMoving eases the caller's speed, passed by reference, toward speed with x scaled by that
 * sign.
 */
using UnityEngine;

public class Stagger : MonoBehaviour {

    private float dir_sign;

    public Vector2 speed;

    public Vector2 acceleration;

    public void start(float dir)
    {
        dir_sign = dir;
        triggered = true;
    }

    public bool triggered
    {
        get;
        private set;
    }

    public void stop()
    {
        triggered = false;
    }

    public void handleMoving(float horizontal_axis, float vertical_axis, ref Vector2 current_speed)
    {
        // With speed.x 5 and dir -1, horizontal speed eases toward -5; vertical uses speed.y
        // without the sign.
        changeSpeedTowards(ref current_speed.x, this.speed.x * dir_sign, acceleration.x);
        changeSpeedTowards(ref current_speed.y, this.speed.y, acceleration.y);
    }

    public virtual void changeSpeedTowards(ref float n, float target, float speed)
    {
        if (n == target)
        {
            return;
        }

        float dif = Mathf.Sign(target - n);
        n += speed * Time.deltaTime * dif;

        if (dif != Mathf.Sign(target - n))
        {
            n = target;
        }
    }
}
