/*
 * Moves a menu cloud right by speed each frame and wraps it from past x 44 back to x -45.
 */
using UnityEngine;

public class menu_clouds : MonoBehaviour
{
    public float speed = 1f;
    void Update()
    {
        transform.Translate(Vector3.right * speed);
        if (transform.position.x > 44f)
        {
            transform.position = new Vector3(-45f, transform.position.y, transform.position.z);
        }
    }
}
