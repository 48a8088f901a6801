/*
 * Starts the controller's game-over sequence when the player hits this spawned platform below
 * height 3.2, using the controller stored on its spawned component.
 */
using UnityEngine;

public class platform : MonoBehaviour
{
    public controller control;

    // Start is called before the first frame update
    void Start()
    {
        control = GetComponent<spawned>().control;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (col.transform.position.y < 3.2f)
            {
                StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
            }
        }
    }
}
