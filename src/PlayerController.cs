using Assets.Scripts;
using UnityEngine;

/// <summary>
/// The fighter: its input (pad or AI) drives the movement skills, the body part controllers and the
/// kick through this.
/// </summary>
public class PlayerController : MovingEntity, TimedBlock
{
    [Header("-- Player Controller Settings --")]
    public RightArmController RightArm;
    public LeftArmController LeftArm;
    public TorsoController Torso;
    public KickInterface Kick;

    /// <summary>
    /// Por quanto tempo o chute fica ativo
    /// </summary>
    [Space(6)]
    public float KickDuration = 0.3f;

    /// <summary>
    /// Habilidade de movimento atual, começa andando
    /// </summary>
    [Space(6)]
    public MovementSkill CurrentSkill;
    public Jumping JumpSkill;

    private Timer kick_timer;

    void Update()
    {
        update();
    }

    void LateUpdate()
    {
        lateUpdate();
    }

    protected override void update()
    {
        base.update();

        if (kick_timer != null)
        {
            kick_timer.update();
        }

        // A jump has landed once the fighter is on the ground and no longer rising; control goes
        // back to the skill the jump returns to.
        if (jumpOrdered && onGround && current_speed.y <= 0)
        {
            jumpOrdered = false;
            CurrentSkill.stopSkill();
            CurrentSkill = findSkill(CurrentSkill.returnsTo());
        }
    }

    /// <summary>
    /// Pega a velocidade atual do centro de peso
    /// </summary>
    public void fetchVelocity()
    {
        current_speed = CenterOfWeight.velocity;
    }

    /// <summary>
    /// A habilidade atual dirige a velocidade, que vai ao centro de peso depois do atrito
    /// </summary>
    public void controlVelocity(float horizontal_axis, float vertical_axis)
    {
        // A dead fighter is disabled and no longer driven.
        if (!enabled)
        {
            return;
        }

        CurrentSkill.handleMoving(horizontal_axis, vertical_axis);
        applyFrictions();
        CenterOfWeight.velocity = current_speed;
    }

    /// <summary>
    /// Called every frame while the stick is up, so only a fighter on the ground whose skill does
    /// not block the jump, with the jump cooled down, takes off.
    /// </summary>
    public void jumpPress(float horizontal_axis)
    {
        if (onGround && !CurrentSkill.doesThisBlock(JumpSkill) && JumpSkill.canBeActivated())
        {
            jumpOrdered = true;
            CurrentSkill = JumpSkill;
            JumpSkill.startSkill(horizontal_axis);
        }
    }

    /// <summary>
    /// Liga o chute e o desliga depois de KickDuration segundos
    /// </summary>
    public void kickPress()
    {
        Kick.kickEnergize();
        kick_timer = new Timer(0, KickDuration, false, this);
    }

    public void timeIsUp(int id)
    {
        Kick.kickDisable();
    }

    private MovementSkill findSkill(string style)
    {
        foreach (MovementSkill skill in GetComponents<MovementSkill>())
        {
            if (skill.style_name == style)
            {
                return skill;
            }
        }
        return null;
    }
}
