using UnityEngine;

/// <summary>
/// Base body state, such as crouching: names itself in initialize, says what it returns to, which
/// movement skills it blocks and from which state and skill it can start.
/// </summary>
public abstract class BodyState : MonoBehaviour
{
    public string state_name { get; protected set; }

    void Start()
    {
        initialize();
    }

    public abstract void initialize();

    public abstract string returnsTo();

    public abstract bool doesThisBlock(MovementSkill skill);

    public abstract bool canStartFrom(BodyState state, MovementSkill skill);
}
