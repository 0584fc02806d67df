using UnityEngine;

/// <summary>
/// Pins the object to floor_height each frame, so the shadow follows the x position but stays on
/// the floor.
/// </summary>
public class ShadowController : MonoBehaviour
{
    public float floor_height;
    
    // Update is called once per frame
    void Update()
    {
        Vector3 position = transform.position;
        position.y = floor_height;
        transform.position = position;
    }
}
