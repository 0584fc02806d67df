using UnityEngine;

/// <summary>
/// Walking steers only the horizontal speed towards the stick and blocks nothing; every fighter
/// starts in it.
/// </summary>
public class Walking : MovementSkill
{
    public override void initialize()
    {
        base.initialize();
        style_name = "walking";
    }

    public override string returnsTo()
    {
        return "walking";
    }

    public override bool doesThisBlock(MovementSkill skill)
    {
        return false;
    }

    public override void handleMoving(float horizontal_axis, float vertical_axis)
    {
        Vector2 speed = body.getCurrentSpeed();

        changeSpeedTowards(ref speed.x, this.speed.x * horizontal_axis, acceleration.x);
        body.setCurrentSpeed(speed);
    }
}
