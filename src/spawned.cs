using UnityEngine;
using UnityEngine.UI;

public class spawned : MonoBehaviour {

    Rigidbody rb;
    public controller control;
    float appliedSpeed;
    Vector3 point;
	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        // Launches the obstacle toward the player at the current game speed; appliedSpeed records the
        // speed already applied so later changes add only the difference.
        rb.AddForce(-Vector3.forward * control.HorizontalSpeed, ForceMode.VelocityChange);
        appliedSpeed = control.HorizontalSpeed;
    }
	
	// Update is called once per frame
	void Update () {
        if (!control.stop)
        {
            // Applies only the speed delta, e.g. appliedSpeed 10 and HorizontalSpeed 14 adds 4 more backward.
            if (appliedSpeed>control.HorizontalSpeed)
            {
                rb.AddForce(Vector3.forward*(appliedSpeed - control.HorizontalSpeed), ForceMode.VelocityChange);
                appliedSpeed = control.HorizontalSpeed;
            }
            else if (appliedSpeed < control.HorizontalSpeed)
            {
                rb.AddForce(-Vector3.forward * (control.HorizontalSpeed - appliedSpeed), ForceMode.VelocityChange);
                appliedSpeed = control.HorizontalSpeed;
            }
            
            // Remembers the last moving position so a stop can pin the obstacle there.
            point = transform.position;
        }
        else
        {
            // Re-pinned and zeroed every frame while stopped, so physics cannot drift it.
            transform.position = point;
            rb.velocity = Vector3.zero;
        }

        
    }
}
