using UnityEngine;

/// <summary>
/// Points this transform at the linked opponent's head every frame.
/// </summary>
public class RotateTowards : MonoBehaviour {
    public PlayerLinkingInformation information;
    public bool flipped;

    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if(information.getOtherHead() == null) {
            // Without a link or a head, the rotation resets to zero. getOtherHead logs on every
            // frame in that case.
            noHead();
        }
        else {
            lookAtHead(information.getOtherHead());
        }
	}

    void noHead() {
        transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
    }

    void lookAtHead(Transform head) {
        // First determine the target direction
        Vector2 normal = Vector2.zero;


        // Already known to be non-null when called from Update, so the fixed fallback vectors are
        // not reached from there.
        if(information.getOtherHead() != null) {
            normal = head.position - transform.position;
        }
        else {
            if(flipped) {
                normal = new Vector2(-10.0f, 5.0f);
            }
            else {
                normal = new Vector2(10.0f, 5.0f);
            }
        }

        // Then get an angle out of it
        float angle = Mathf.Atan2(normal.y, normal.x) * Mathf.Rad2Deg;

        if(flipped) {
            // Flipped objects face the other way, so the angle is turned by 180 degrees. For
            // example 30 becomes 210, then -150.
            angle += 180.0f;
        }
            

        // Then make sure this is in range of -180 <> 180
        if(angle > 180) {
            angle -= 360.0f;
        }


        transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
    }
}
