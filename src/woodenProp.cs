using UnityEngine;

public class woodenProp : MonoBehaviour {

    public controller control;

	// Use this for initialization
	void Start () {
		// Requires a spawned component on the same object, read in Start.
		control = GetComponent<spawned>().control;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnCollisionEnter(Collision col)
    {
        if (col.transform.tag == "Player")
        {
            // Passes real time, which keeps advancing even when timeScale is zero.
            StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
        }
        
    }
}
