/*
 * Ends the run on player contact, with a height check only when the contacted collider shares this
 * object's name.
 */
using UnityEngine;

public class platformClosed : MonoBehaviour
{
    public controller control;
    // Start is called before the first frame update
    void Start()
    {
        control = GetComponent<spawned>().control;
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Player" )
        {
            // A hit on this object's own-named collider ends the game only below 3.2; a hit on any
            // differently named collider ends it at any height.
            if(col.contacts[0].thisCollider.name == gameObject.name)
            {
                if (col.transform.position.y < 3.2f)
                {
                    StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
                }
            }
            else
            {
                StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
            }
        }
    }
}
