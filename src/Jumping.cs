/*
 * Jump skill: on start it replaces only the body's vertical speed with the impulse and keeps
 * horizontal momentum; while active it steers horizontally by the stick.
 */
using UnityEngine;

public class Jumping : MovementSkill
{
	public override void initialize()
	{
        base.initialize();
		style_name = "jumping";
	}

	public override string returnsTo()
	{
		return "walking";
	}

	public override bool doesThisBlock(MovementSkill skill)
	{
        switch (skill.name)
        {
            case "walking":
                return false;

            case "dash":
                return true;

            default:
                return true;
        }
	}

    protected override void applyImpulse()
    {
        Vector2 speed = body.getCurrentSpeed();
        // Only y is overwritten, so a jump started at speed (4, 0) with impulse (0, 7) gives (4,
        // 7).
        speed.y = initial_impulse.y;
        body.setCurrentSpeed(speed);
    }

    public override void handleMoving(float horizontal_axis, float vertical_axis)
    {
        Vector2 speed = body.getCurrentSpeed();

        // Movimento horizontal
        changeSpeedTowards(ref speed.x, this.speed.x * horizontal_axis, acceleration.x);
        body.setCurrentSpeed(speed);
    }
}
