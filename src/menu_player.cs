using UnityEngine;

public class menu_player : MonoBehaviour
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // Sets the idle bool so the menu character plays its idle animation.
        anim.SetBool("idle", true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
