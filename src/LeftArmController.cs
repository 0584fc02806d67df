using UnityEngine;

public class LeftArmController : MonoBehaviour {

    public Animator LeftArmAnimator;

    public Transform shoulder;

    /// <summary>
    /// Controla a animação de cobrir e descobrir a face de acordo com as variáveis que mensuram a movimentação do triggers
    /// </summary>
    /// <param name="h"></param>
    /// <param name="v"></param>
    /// <param name="left_trigger"></param>
    /// <param name="right_trigger"></param>
    public void control(float h, float v, float left_trigger, float right_trigger)
    {
        // Only the left trigger matters; h, v and the right trigger are ignored.
        LeftArmAnimator.SetFloat("shield_state", left_trigger);
    }
}
