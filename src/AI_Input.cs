using System;
using UnityEngine;

/// <summary>
/// Drives the PlayerController from blackboard flags: it walks toward the opponent and plays
/// three-stage sword swings.
/// </summary>
[RequireComponent(typeof(PlayerController))]
public class AI_Input : MonoBehaviour
{
    /// <summary>
    /// The duration in seconds that each swing stage holds.
    /// </summary>
    float stage_cooldown = 0.3f;
    BT_Behave blackboard;

    /* x distance to the other player. */
    float enemy_dir;

    public PlayerLinkingInformation information;
    PlayerController controller;

    Vector2 hand_back;
    Vector2 hand_up;
    Vector2 hand_left;
    Vector2 hand_right;

    /* The current amount of time to cooldown for each frame before going to the next state. */
    float cur_stage_cooldown;

    /* Lazy unity, has no hh nest structState variable thus the root of the two following enums. */
    TopSwingState top_state;
    LowSwingState low_state;

    // Use this for initialization
    void Start()
    {
        blackboard = GetComponent<BT_Behave>();
        controller = GetComponent<PlayerController>();

    }

    // Update is called once per frame
    void Update()
    {
        controller.fetchVelocity();

        if (information.getOtherBody() == null)
        {
            Debug.Log("Not linked to another player, update interrupted.");
            return;
        }

        setFlags();

        // Only the sign is used: negative means the opponent is to the left.
        enemy_dir = information.getOtherBody().position.x - information.COW.position.x;

        /* Approaching activity. */
        if (blackboard.Get<bool>("approach"))
        {
            if (enemy_dir < 0)
            {
                controller.controlVelocity(-0.5f, 0);
            }
            else
            {
                controller.controlVelocity(0.5f, 0);
            }
        }
        else
        {
            controller.controlVelocity(0, 0);
        }

        /* Interrupts from top priority activities that we need to fufill right now. */
        if (blackboard.Get<bool>("top_swinging") && top_state == TopSwingState.Waiting && low_state == LowSwingState.Waiting)
        {
            cur_stage_cooldown = stage_cooldown;
            top_state = TopSwingState.Right;
        }
        else if (blackboard.Get<bool>("low_swinging") && low_state == LowSwingState.Waiting && top_state == TopSwingState.Waiting)
        {
            cur_stage_cooldown = stage_cooldown;
            low_state = LowSwingState.Right;
        }

        /* Cotinuing activity. */
        if (top_state != TopSwingState.Waiting)
        {
            topAttack();
        }
        if (low_state != LowSwingState.Waiting)
        {
            lowAttack();
        }
    }

    private void topAttack()
    {
        if (cur_stage_cooldown <= 0.0f)
        {
            cur_stage_cooldown = stage_cooldown;
            if (top_state == TopSwingState.Left)
            {
                // After Left the swing ends and clears its flag so the behaviour tree can request
                // another.
                top_state = TopSwingState.Waiting;
                blackboard.Set<bool>(false, "top_swinging");
            }
            else
            {
                // Moves to the next enum value, so the enum order must stay Waiting, Right, Top,
                // Left.
                top_state++;
            }
        }
        else
        {
            cur_stage_cooldown -= Time.deltaTime;
        }

        switch (top_state)
        {
            case TopSwingState.Right:
                controller.RightArm.control(1, 0, 1, false);
                break;
            case TopSwingState.Top:
                controller.RightArm.control(0, 1, 1, false);
                break;
            case TopSwingState.Left:
                controller.RightArm.control(-1, 0, 1, false);
                break;
        }
    }

    private void lowAttack()
    {
        if (cur_stage_cooldown <= 0.0f)
        {
            cur_stage_cooldown = stage_cooldown;
            if (low_state == LowSwingState.Left)
            {
                low_state = LowSwingState.Waiting;
                blackboard.Set<bool>(false, "low_swinging");
            }
            else
            {
                // Depends on the LowSwingState order Waiting, Right, Bottom, Left.
                low_state++;
            }
        }
        else
        {
            cur_stage_cooldown -= Time.deltaTime;
        }

        switch (low_state)
        {
            case LowSwingState.Right:
                controller.RightArm.control(1, 0, 1, false);
                break;
            case LowSwingState.Bottom:
                controller.RightArm.control(0, -1, 1, false);
                break;
            case LowSwingState.Left:
                controller.RightArm.control(-1, 0, 1, false);
                break;
        }
    }

    private void setFlags()
    {
        // The near flag is set when the horizontal gap is under 3 world units.
        blackboard.Set<bool>(Mathf.Abs(information.getOtherBody().position.x - information.COW.position.x) < 3, "near");
    }

    /* The different swing states that we could be in for an attack where we are supposed to move
     * across the top of an attack ring. */
    public enum TopSwingState
    {
        Waiting,
        Right,
        Top,
        Left
    }

    /* The different swing states that we could be in for a swing which we are supposed
     * to go across the bottom. */
    public enum LowSwingState
    {
        Waiting,
        Right,
        Bottom,
        Left
    }
}
