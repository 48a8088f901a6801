using UnityEngine;

public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves at a fixed 20 units per second along -z, ignoring the game speed.
        transform.Translate(new Vector3(0, 0,-20f) * Time.deltaTime);	
	}
}
