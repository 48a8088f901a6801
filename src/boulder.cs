/*
 * Drives a rolling obstacle that is launched along -z at Start, spun every frame, and has its
 * velocity adjusted as the world speed changes. pathClear raycasts ahead. If something other than
 * the player, gorilla, pickups or ground blocks the way, the boulder is pushed back along +z with
 * collisions off. Otherwise a magnet or boost ahead is made a trigger. Hitting the player or
 * gorilla stops the boulder, flings it away, destroys what lies behind it and starts
 * control.gameOver.
 */
using UnityEngine;

public class boulder : MonoBehaviour
{
    /// <summary>
    /// control is not looked up here, so it must be assigned before Start, because Start and Update
    /// both read it.
    /// </summary>
    public controller control;
    Rigidbody rb;
    public float velocity;
    float appliedSpeed = 0;
    float w;
    // Start is called before the first frame update
    void Start()
    {
        rb = this.GetComponent<Rigidbody>();
        rb.AddForce(-Vector3.forward*velocity,ForceMode.VelocityChange);
        // Records the world speed at launch so Update applies only later changes in control.HorizontalSpeed.
        appliedSpeed = control.HorizontalSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // w is reset every frame, so the spin is a fixed 100 degrees per second about -x.
        w = 100.0f;
        this.transform.Rotate(-Vector3.right, w * Time.deltaTime);
        // World speed changes become velocity deltas, e.g. HorizontalSpeed rising 20 to 25 pushes 5 more along
        // -z, keeping relative approach speed.
        if (appliedSpeed > control.HorizontalSpeed)
        {
            rb.AddForce(Vector3.forward * (appliedSpeed - control.HorizontalSpeed), ForceMode.VelocityChange);
            appliedSpeed = control.HorizontalSpeed;
        }else if(appliedSpeed < control.HorizontalSpeed)
        {
            rb.AddForce(-Vector3.forward * (control.HorizontalSpeed - appliedSpeed), ForceMode.VelocityChange);
            appliedSpeed = control.HorizontalSpeed;
        }
    }

    public void pathClear()
    {
        // Looks 240 units ahead along -z at the boulder's own height.
        if (Physics.Raycast(transform.position, -Vector3.forward, out RaycastHit obj, 240.0f))
        {
            if (!obj.collider.CompareTag("Player") && !obj.collider.CompareTag("gorilla") && !obj.collider.CompareTag("coin")
                && !obj.collider.CompareTag("magnet") && !obj.collider.CompareTag("boost") && !obj.collider.CompareTag("cleaner") && !obj.collider.CompareTag("Ground"))
            {
                // Adds 25 along +z and turns off collisions, so the boulder no longer strikes
                // anything.
                rb.AddForce(Vector3.forward * 25.0f, ForceMode.VelocityChange);
                rb.detectCollisions = false;
            }
            else
            {
                // A second ray at height 2 finds a magnet or boost in the path and makes its
                // BoxCollider a trigger, so the boulder no longer collides with it.
                if (Physics.Raycast(new Vector3(transform.position.x, 2.0f, transform.position.z), -Vector3.forward, out RaycastHit objup, 240.0f))
                {
                    if (objup.collider.CompareTag("magnet") || objup.collider.CompareTag("boost"))
                    {
                        objup.collider.gameObject.GetComponent<BoxCollider>().isTrigger = true;
                    }
                }
            }
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player" || col.gameObject.tag == "gorilla")
        {
            this.rb.velocity = Vector3.zero;
            rb.AddForce(Vector3.forward * 25.0f,ForceMode.VelocityChange);
            rb.detectCollisions = false;
            // The first object within 180 units behind the boulder along +z is destroyed.
            if (Physics.Raycast(transform.position, Vector3.forward, out RaycastHit obj, 180.0f))
            {
                Destroy(obj.collider.gameObject);
            }
            StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
        }
    }
}
