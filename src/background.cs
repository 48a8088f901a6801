/*
 * Moves this object backward along -z at the controller's HorizontalSpeed and snaps it back to its
 * starting position whenever the accumulated offset passes size, so the background loops.
 */
using UnityEngine;

public class background : MonoBehaviour
{
    public controller control;
    public float size;
    public Vector3 start;
    private float offset;

    // Start is called before the first frame update
    void Start()
    {
        control = GameObject.FindGameObjectWithTag("control").GetComponent<controller>();
        start = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        offset += Time.deltaTime * control.HorizontalSpeed;
        if (offset > size)
        {
            // The crossing frame is drawn at exactly size, then offset restarts at 0 and any
            // overshoot is dropped.
            offset = size;
            this.transform.position = start + Vector3.forward * -offset;
            offset = 0;
        }
        else
        {
            this.transform.position = start + Vector3.forward * -offset;
        }
    }
}
