/*
 * Holds the run's shared state, which spawned objects and platforms read and change. Each frame it
 * keeps the score text and jump values current, and once a second it raises horizontal speed
 * toward a cap. Platforms start the gameOver coroutine when the player collides low. It runs once,
 * freezes spawning and physics bodies, places a gorilla near the player, waits, then shows the
 * final-score panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class controller : MonoBehaviour
{
    [System.NonSerialized] public int score = 0;
    [System.NonSerialized] public int coin = 0;
    [System.NonSerialized] public int mult = 1;
    [System.NonSerialized] public Vector3 player;
    [System.NonSerialized] public float HorizontalSpeed = 20f,VerticalSpeed = 23.6f;
    [System.NonSerialized] public string player_state;
    /// <summary>
    /// EnvironmentPiece decrements this when its piece passes z -210.
    /// </summary>
    [System.NonSerialized] public int env_counter = 0;
    /// <summary>
    /// Update clears any nonzero value 2 real seconds after dmg_time; gameOver takes its first path
    /// only when this equals 2.
    /// </summary>
    [System.NonSerialized] public int damaged = 0;
    [System.NonSerialized] public float dmg_time = 0f;
    [System.NonSerialized] public float AirTime = 0.78f;
    [System.NonSerialized] public float JumpHeight = 5, Gravity = -55.555555555f;
    [System.NonSerialized] public float MaxHorizontalSpeed = 40f;
    [System.NonSerialized] public float magnetDuration = 10f;
    [System.NonSerialized] public int magnetRarity = 3;
    [System.NonSerialized] public int boostRarity = 2;
    [System.NonSerialized] public float boostDuration = 5f;
    [System.NonSerialized] public bool boost = false, stop = false;
    public GameObject gorilla;
    /// <summary>
    /// Makes gameOver run its sequence only once per controller.
    /// </summary>
    bool guard = false;
    [System.NonSerialized] public bool input_gate = false;
    //UI
    public Text scoretxt;
    public GameObject panel;

    void Start()
    {
        scoretxt = GameObject.FindGameObjectWithTag("score").GetComponent<Text>();
        panel = GameObject.FindGameObjectWithTag("gui");
        panel.SetActive(false);
        Time.timeScale = 1f;
        // Started by name so gameOver can stop it with the string form of StopCoroutine.
        StartCoroutine("speedUp");
    }

    void Update()
    {
        // From v = sqrt(2gh): with JumpHeight 5 and Gravity -55.56, VerticalSpeed is about 23.57
        // and AirTime, up and back down, about 0.85 s.
        VerticalSpeed = Mathf.Sqrt(2 * -Gravity * JumpHeight);
        AirTime = 2 * VerticalSpeed / -Gravity;
        
        scoretxt.text = "Score: " + (score+coin).ToString();
        if(damaged != 0 && Time.realtimeSinceStartup - dmg_time > 2f)
        {
            damaged = 0;
        }
    }

    IEnumerator speedUp()
    {
        while (true)
        {
            // From 20, adding 0.3 a second passes 40 after 67 ticks. While boost is true the cap
            // is skipped; the first tick without boost clamps speed and ends the loop.
            HorizontalSpeed+=0.3f;
            if(HorizontalSpeed > MaxHorizontalSpeed && !boost)
            {
                HorizontalSpeed = MaxHorizontalSpeed;
                yield break;
            }
            yield return new WaitForSeconds(1f);
        }
    }

    public IEnumerator gameOver(float t)
    {
        if (!guard)
            guard = true;
        else
            yield break;
        input_gate = true;
        StopCoroutine("speedUp");
        GameObject[] disks = GameObject.FindGameObjectsWithTag("disk");
        // Expects each disk-tagged object to carry a boulder component.
        foreach (GameObject obj in disks)
            obj.GetComponent<boulder>().pathClear();
        //target adjustment
        RaycastHit hitdown;
        // Casts down from 0.25 above the player; if ground lies lower, player.y drops onto it,
        // e.g. y 2 with a hit at 2.25 gives y 0.
        if (Physics.Raycast(player + new Vector3(0f, 0.25f, 0f), Vector3.down, out hitdown, 8f))
        {
            if(hitdown.distance > 0.25f)
                player = new Vector3(player.x,player.y + 0.25f - hitdown.distance,player.z);
        }
        // Rigidbodies up to 10 units ahead, other than the player, gorilla and pickups, stop
        // detecting collisions.
        RaycastHit[] hitsAhead = Physics.RaycastAll(player + new Vector3(0, 1.5f, -1), Vector3.forward, 10f);
        foreach (RaycastHit obj in hitsAhead)
            if (!obj.collider.CompareTag("Player") && !obj.collider.CompareTag("gorilla") && !obj.collider.CompareTag("coin") && !obj.collider.CompareTag("magnet") && !obj.collider.CompareTag("boost") && obj.collider.gameObject.GetComponent<Rigidbody>() != null)
                obj.collider.gameObject.GetComponent<Rigidbody>().detectCollisions = false;
        bool somethingAhead = Physics.Raycast(player + new Vector3(0f, 1f, 0f), Vector3.forward, out RaycastHit hit, 8f);
        GameObject playerObject =  GameObject.FindGameObjectWithTag("Player");
        GameObject harambe = new GameObject();
        // Snapshot taken before any waits; the second path's null check covers objects destroyed
        // during its 1 s delay.
        GameObject[] arr = FindObjectsOfType<GameObject>();
        
        // A non-pickup within 8 units ahead puts the gorilla beside the player: x-3 when x is 3,
        // x+3 otherwise, or x-3 and 3 ahead when x is 0 and something lies right. With nothing
        // ahead it goes 3 ahead.
        if (damaged == 2)
        {
            spawnProps scr = GameObject.FindGameObjectWithTag("spawner").GetComponent<spawnProps>();
            scr.stopEnv();
            scr.stopLane();
            scr.enabled = false;
            HorizontalSpeed = 0.0001f;
            playerObject.GetComponent<Animator>().SetTrigger("fear");
            if (somethingAhead && !hit.collider.CompareTag("coin") && !hit.collider.CompareTag("magnet") && !hit.collider.CompareTag("boost"))
            {
                if (player.x == 3)
                {
                    harambe = Instantiate(gorilla, player + new Vector3(-3f, 0f, 0f),Quaternion.Euler(0,90,0));
                }
                else if (player.x == 0f)
                {
                    if (Physics.Raycast(player + new Vector3(0f, 1f, 0f), Vector3.right, out _, 8f))
                    {
                        print("2");
                        harambe = Instantiate(gorilla, player + new Vector3(-3f, 0f, 3f),Quaternion.Euler(0,90,0));
                    }
                    else
                    {
                        harambe = Instantiate(gorilla, player + new Vector3(3f, 0f, 0f),Quaternion.Euler(0,270,0));
                    }
                }
                else
                {
                    harambe = Instantiate(gorilla, player + new Vector3(3f, 0f, 0f),Quaternion.Euler(0,270,0));
                }
            }
            else
            {
                harambe = Instantiate(gorilla, player + new Vector3(0f, 0f, 3f), gorilla.transform.rotation);
            }
            foreach (GameObject obj in arr)
            {
                // Other rigidbodies, except the player and disks, lose their spawned component and
                // stop; stop is set only if such a body exists.
                if (obj.GetComponent<Rigidbody>() != null && !obj.CompareTag("Player") && !obj.CompareTag("disk"))
                {
                    if (obj.GetComponent<spawned>())
                        Destroy(obj.GetComponent<spawned>());
                    stop = true;
                    obj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
                }
            }
            yield return new WaitForSeconds(0.3f);
            // The gorilla's box collider turns on after 0.3 s of the 2 s wait.
            if (harambe.GetComponent<BoxCollider>() != null)
                    harambe.GetComponent<BoxCollider>().enabled = true;
            yield return new WaitForSeconds(1.7f);
        }
        else{
            // The player is pushed at -15 for 1 s before stopping, then bodies freeze and the
            // gorilla appears 3 ahead.
            playerObject.GetComponent<Animator>().SetTrigger("dmgFront");
            HorizontalSpeed = -15f;
            spawnProps scr = GameObject.FindGameObjectWithTag("spawner").GetComponent<spawnProps>();
            scr.stopEnv();
            scr.stopLane();
            scr.enabled = false;
            yield return new WaitForSeconds(1);
            HorizontalSpeed = 0f;
            foreach (GameObject obj in arr)
            {
                if (obj != null && obj.GetComponent<Rigidbody>() != null && !obj.CompareTag("Player") && !obj.CompareTag("disk"))
                {
                    if (obj.GetComponent<spawned>())
                        Destroy(obj.GetComponent<spawned>());
                    stop = true;
                    obj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
                }
            }
            harambe = Instantiate(gorilla, player + new Vector3(0f, 0f, 3f), gorilla.transform.rotation);
            yield return new WaitForSeconds(2.5f);
        }
        panel.SetActive(true);
        Text txt = panel.GetComponentInChildren<Text>();
        txt.text = (score+coin).ToString();
        // Holds until 2 real seconds have passed since t, the collision time a platform passes in.
        while (Time.realtimeSinceStartup - t < 2f)
            yield return new WaitForFixedUpdate();
    }

    public void playClick()
    {
        SceneManager.LoadScene(1);
    }

    public void backClick()
    {
        SceneManager.LoadScene(0);
    }

    public void quitClick()
    {
        Application.Quit();
    }
}
