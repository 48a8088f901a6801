using UnityEngine;

public class EnvironmentPiece : MonoBehaviour
{
    public controller control;

    // Start is called before the first frame update
    void Start()
    {
        control = GameObject.FindGameObjectWithTag("control").GetComponent<controller>();
    }

    // Update is called once per frame
    void Update()
    {
        // Past z -210 the piece is destroyed, and env_counter is decremented so it still counts
        // the live pieces.
        if(transform.position.z < -210f)
        {
            control.env_counter--;
            Destroy(gameObject);
        }
    }
}
