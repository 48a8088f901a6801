/*
 * Starts the controller's gameOver coroutine when an object tagged Player collides with this
 * spawned rock.
 */
using UnityEngine;

public class rock : MonoBehaviour {
  public controller control;
  void Start () {
    control = GetComponent<spawned>().control;
  }

  void OnCollisionEnter(Collision col) {
    if (col.transform.tag == "Player") {
      StartCoroutine(control.gameOver(Time.realtimeSinceStartup));
    }
  }
}
