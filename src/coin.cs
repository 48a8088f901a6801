/*
 * A spinning collectible. While magnet is set, FixedUpdate steps it toward a point 1.25 units
 * above control.player. Touching the Player increments control.coin and destroys it.
 */
using UnityEngine;

public class coin : MonoBehaviour
{
    public controller control;
    public Rigidbody rb;
    public bool magnet;
    // Start is called before the first frame update
    void Start()
    {
        control = this.GetComponent<spawned>().control;
        rb = this.GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        
        if (magnet)
        {
            
            rb.velocity = new Vector3(0, 0, 0);
            // The step length is one over the distance to the player, e.g. 0.25 units at 4 units
            // away, so it grows as the coin closes in.
            rb.MovePosition(transform.position+(control.player + new Vector3(0, 1.25f, 0) - transform.position).normalized/ (control.player - transform.position).magnitude);
            Debug.DrawLine(this.transform.position, control.player + new Vector3(0, 1.25f, 0));
        }        
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.Rotate(this.transform.up * 3, Space.Self);
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            control.coin++;
            this.GetComponent<MeshRenderer>().enabled = false;
            Destroy(this.gameObject);
        }
    }
}
