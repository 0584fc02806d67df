/*
 * Crouching body state: it can be entered only from the standing state while walking or jumping,
 * it blocks every movement skill it is asked about, and it returns to standing.
 */
using UnityEngine;

public class Crouching : BodyState {

    public override void initialize()
    {
        state_name = "crouching";
    }

    public override string returnsTo()
    {
        return "standing";
    }

    public override bool doesThisBlock(MovementSkill skill)
    {
        return true;
    }

    public override bool canStartFrom(BodyState state, MovementSkill skill)
    {
        switch (state.state_name)
        {
            case "standing":
                switch (skill.style_name)
                {
                    case "walking":
                        return true;

                    case "jumping":
                        return true;

                    default:
                        return false;
                }

            // Crouching again from crouching, or from any state not listed, is refused.
            case "crouching":
            default:
                return false;
        }
    }
}
