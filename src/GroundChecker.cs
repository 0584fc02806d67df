using UnityEngine;

/// <summary>
/// Circle overlap tests at this transform's position against ground_layer, with cached results.
/// </summary>
public class GroundChecker : MonoBehaviour {

    /// <summary>
    /// Cache booleana para checar no chão
    /// </summary>
    private bool onGround;
    /// <summary>
    /// Cache booleana para checar próximo ao chão
    /// </summary>
    private bool nearGround;

    /// <summary>
    /// Layer que checa se a box de colisão está colidindo nela
    /// </summary>
    public LayerMask ground_layer;
    /// <summary>
    /// Raio da area que verifica estar tocando o chão
    /// </summary>
    public float ground_radius;
    /// <summary>
    /// Raio da area que verifica estar próximo ao chão
    /// </summary>
    public float near_ground_radius;

    /// <summary>
    ///	Checa se esta tocando no chão
    /// </summary>
    /// <param name="refresh"></param>
    /// <returns></returns>
    public bool isOnGround(bool refresh)
    {
        // With refresh false the last cached result is returned, which is false until the first
        // refresh.
        if (refresh)
        {
            onGround = Physics2D.OverlapCircle(this.transform.position, ground_radius, ground_layer);
        }

        return onGround;
    }
    /// <summary>
    /// Checa se esta proximo ao chão ou não
    /// </summary>
    /// <param name="refresh"></param>
    /// <returns></returns>
    public bool isNearGround(bool refresh)
    {
        if (refresh)
        {
            nearGround = Physics2D.OverlapCircle(this.transform.position, near_ground_radius, ground_layer);
        }

        return nearGround;
    }
}
