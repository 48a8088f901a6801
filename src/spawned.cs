using UnityEngine;
using UnityEngine.UI;

public class spawned : MonoBehaviour {

    Rigidbody rb;
    public controller control;
    float vtemp;
    Vector3 point;
	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        // Launches the obstacle toward the player at the current game speed; vtemp records the
        // speed already applied so later changes add only the difference.
        rb.AddForce(-Vector3.forward * control.HorizontalSpeed, ForceMode.VelocityChange);
        vtemp = control.HorizontalSpeed;
    }
	
	// Update is called once per frame
	void Update () {
        if (!control.stop)
        {
            // Applies only the speed delta, e.g. vtemp 10 and HorizontalSpeed 14 adds 4 more backward.
            if (vtemp>control.HorizontalSpeed)
            {
                rb.AddForce(Vector3.forward*(vtemp - control.HorizontalSpeed), ForceMode.VelocityChange);
                vtemp = control.HorizontalSpeed;
            }
            else if (vtemp < control.HorizontalSpeed)
            {
                rb.AddForce(-Vector3.forward * (control.HorizontalSpeed - vtemp), ForceMode.VelocityChange);
                vtemp = control.HorizontalSpeed;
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
