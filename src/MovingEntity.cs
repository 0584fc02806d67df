using UnityEngine;

/// <summary>
/// Adds legs, friction and a speed value that skills and staggers read and write through
/// get/setCurrentSpeed.
/// </summary>
public class MovingEntity : BaseEntity {
    [Header("-- Moving Entity Settings --")]
    public LegController Legs;

    /// <summary>
    /// Atrito no movimento, usado para reduzir velocidade até o fim no chão
    /// </summary>
    [Space(6)]
    public Vector2 GroundFriction = new Vector2(0.96f, 1);
    public Vector2 AirFriction = new Vector2(1f,1f);

    /// <summary>
    /// Porcentagem para reação ao checar certas coisas
    /// </summary>
    [Space(6)] 
    public float ReactionPercentage = 1.2f;

    /// <summary>
    /// Porcentagem de esforço durante o voo
    /// </summary>
    public float AirPercentage = 0.6f;

    /// <summary>
    /// Indica se um pulo foi ordenado
    /// </summary>
    protected bool jumpOrdered;

    /// <summary>
    /// Velocidade atual, usado dentro de toda a classe(mais inferior) para manipular velocidade do personagem
    /// </summary>
    protected Vector2 current_speed;

    private void Start()
    {
        // Without this call the bleed controllers list would never be filled.
        base.Start();
    }

    /// <summary>
    /// Retorna velocidade atual
    /// </summary>
    /// <returns></returns>
    public Vector2 getCurrentSpeed()
    {
        return current_speed;
    }

    /// <summary>
    /// Define a velocidade atual usando uma struct do tipo velocidade
    /// </summary>
    /// <param name="speed">Velocidade do tipo struct Vector2</param>
    public void setCurrentSpeed(Vector2 speed)
    {
        current_speed.x = speed.x;
        current_speed.y = speed.y;
    }

    protected override void update()
    {
        base.update();

        // Friction runs after ground checks so it uses this frame's ground state.
        applyFrictions();
    }

    protected override void lateUpdate()
    {
        base.lateUpdate();
        // Legs get the horizontal speed without sign, so facing is not decided here.
        Legs.updateAnimation(Mathf.Abs(current_speed.x), current_speed.y, onGround);
    }

    #region Helpers

    /// <summary>
    /// Chama a Função applyFriction e passando o valor como velocidade segundo está no contexto
    /// </summary>
    protected void applyFrictions()
    {
        if (onGround)
        {
            applyFriction(GroundFriction);
        }
        else
        {
            applyFriction(AirFriction);
        }
    }

    /// <summary>
    /// Reduz a velocidade atual afetando a cada eixo com a quantidade que um certo material indica ao atingi-lo a uma velocidade X
    /// </summary>
    /// <param name="friction">Material que reduz a velocidade</param>
    private void applyFriction(Vector2 friction)
    {
        current_speed.x *= friction.x;
        current_speed.y *= friction.y;
    }
    #endregion
}
