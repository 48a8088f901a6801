/*
 * Destroys every object whose collider enters this object's trigger.
 */
using UnityEngine;

public class clean : MonoBehaviour
{
    void OnTriggerEnter(Collider col)
    {
        Destroy(col.gameObject);
    }
}
