using UnityEngine;

public class LegController : MonoBehaviour {

    public Animator LegsAnimator;

    /// <summary>
    /// Controla a animação de agachar de acordo com o analógico esquerdo para baixo
    /// </summary>
    /// <param name="crouch">Valor sendo 0 Em pé, 1 Agachado</param>
    public void control(float crouch)
    {
        LegsAnimator.SetFloat("crouch_state", crouch);
    }

    /// <summary>
    /// Passa a velocidade horizontal, a vertical e o estado no chão para a animação das pernas
    /// </summary>
    /// <param name="speed">Velocidade horizontal, sem sinal</param>
    /// <param name="vertical_speed">Velocidade vertical</param>
    /// <param name="on_ground">Está no chão ou não</param>
    public void updateAnimation(float speed, float vertical_speed, bool on_ground)
    {
        LegsAnimator.SetFloat("walk_speed", speed);
        LegsAnimator.SetFloat("vertical_speed", vertical_speed);
        LegsAnimator.SetBool("on_ground", on_ground);
    }
}
