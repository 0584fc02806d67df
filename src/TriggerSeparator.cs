/*
 * Detaches a jointed object when it collides with a player-layer collider from the opposite side.
 * The object moves to layer 0, is unparented, gets a mass of 2 and loses its FixedJoint2D and
 * HitSound.
 */
using UnityEngine;

public class TriggerSeparator : MonoBehaviour
{
    private bool side;

    private Rigidbody2D body;
    private FixedJoint2D joint;

    // Use this for initialization
    void Start()
    {
        side = checkSide(this.gameObject.layer);
        joint = GetComponent<FixedJoint2D>();
        body = GetComponent<Rigidbody2D>();
    }

    private bool isPlayerLayer(int layer)
    {
        // Layers 10 to 17 count as players. checkSide splits them into 10–13 and 14–17, and side
        // records which half this object started on.
        return layer >= 10 && layer <= 17;
    }

    private bool checkSide(int layer)
    {
        return layer > 13;
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        
        int layer = col.collider.gameObject.layer;
        if (!isPlayerLayer(layer))
        {
            return;
        }

        if (checkSide(layer) == side)
        {
            return;
        }

        this.gameObject.layer = 0;
        this.transform.SetParent(null);
        Debug.Log("Hat hit");
        body.mass = 2.0f;
        Destroy(joint);
        //destroy sound
        Component sound = GetComponent<HitSound>();
        if (sound != null)
        {
            Destroy(sound);
        }
    }
}
