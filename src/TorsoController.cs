using UnityEngine;

public class TorsoController : MonoBehaviour {

    public Animator TorsoAnimator;

    /// <summary>
    /// Binding do controle no arquivo que troca sprites
    /// <para>Considerando trigger direita, se pressionado anima abaixar</para>
    /// </summary>
    /// <param name="h">Valor sendo 0 Parado, -1 Esquerda, 1 Direita</param>
    /// <param name="v">Valor sendo 0 Parado, -1 Baixo, 1 Cima</param>
    /// <param name="left_trigger">Valor sendo 0 Parado, 1 Pressionado</param>
    /// <param name="right_trigger">Valor sendo 0 Parado, 1 Pressionado</param>
    public void control(float h, float v, float left_trigger, float right_trigger)
    {
        // Bend follows the horizontal axis only while the right trigger is past 0.2; otherwise the
        // torso is upright.
        if (right_trigger > 0.2)
        {
            TorsoAnimator.SetFloat("bend_state", h);
        }
        else
        {
            TorsoAnimator.SetFloat("bend_state", 0);
        }
    }
}
