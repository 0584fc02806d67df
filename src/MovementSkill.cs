/*
 * Base for skills that drive a MovingEntity's speed: Start calls initialize to find the body,
 * startSkill stores the direction and applies the impulse, handleMoving eases speed toward
 * targets, and stopSkill starts a cooldown that update counts down, gating canBeActivated.
 */
using UnityEngine;

public abstract class MovementSkill : MonoBehaviour
{
    public string style_name { get; protected set; }

    protected MovingEntity body;

    protected float dir;

    public Vector2 speed;

    public Vector2 ending_speed;

    public bool isLinear;

    public Vector2 acceleration;

    public Vector2 initial_impulse;

    public float cooldown;

    private float cooldown_left;

    void Start()
    {
        initialize();
    }

    public virtual void initialize()
    {
        body = GetComponent<MovingEntity>();
    }

    /// <summary>
    /// Becomes true once the cooldown reaches zero or below; it is zero before the first stopSkill.
    /// </summary>
    public bool canBeActivated()
    {
        return cooldown_left <= 0;
    }

    public virtual void startSkill(float dir)
    {
        this.dir = dir;

        applyImpulse();
    }

    public virtual void stopSkill()
    {
        cooldown_left = this.cooldown;
    }   

    protected virtual void applyImpulse()
    {
        // The base impulse replaces both axes of the body's speed.
        body.setCurrentSpeed(this.initial_impulse);
    }

    public virtual void handleMoving(float horizontal_axis, float vertical_axis)
    {
        Vector2 speed = body.getCurrentSpeed();

        changeSpeedTowards(ref speed.x, this.speed.x, acceleration.x);
        changeSpeedTowards(ref speed.y, this.speed.y, acceleration.y);

        body.setCurrentSpeed(speed);
    }

    public abstract bool doesThisBlock(MovementSkill style);

    public abstract string returnsTo();

    private void Update()
    {
        update();
    }

    protected virtual void update()
    {
        if (cooldown_left > 0)
        {
            cooldown_left -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Moves n toward target by speed per second; e.g. n=0, target=1, speed=10, deltaTime=0.2 gives
    /// 2, the sign of the gap flips, so n snaps to 1 instead of overshooting.
    /// </summary>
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
