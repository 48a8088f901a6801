/*
 * Ends the run when the player strikes this platform's own-named collider below height 3.2;
 * contacts on other colliders do nothing.
 */
using UnityEngine;

public class platformEntry : MonoBehaviour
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
            if (col.contacts[0].thisCollider.name == gameObject.name)
            {
                if (col.transform.position.y < 3.2f)
                {
                    // Turns off this body's collisions before starting the game-over sequence.
                    GetComponent<Rigidbody>().detectCollisions = false;
                    StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
                }
            }
        }
    }
}
