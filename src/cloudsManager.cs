/*
 * Each time the component is enabled, it spawns a random number of clouds, from min to max
 * inclusive, picking evenly between two prefabs. Every frame it drifts them along -z and recycles
 * any that fall 5 units behind. After half of control.boostDuration a coroutine destroys them all
 * and disables the component, so enabling it again starts a fresh set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cloudsManager : MonoBehaviour
{
    public controller control;
    public GameObject cloud;
    public GameObject cloud2;
    public int max = 5;
    public int min;
    public float speed;
    public Vector3 xyz;
    public List<GameObject> clouds;
    int count;
    GameObject temp;
    bool up=true;

    void OnEnable()
    {
        control = GameObject.FindGameObjectWithTag("control").GetComponent<controller>();
        up = true;
        // Integer Random.Range excludes its upper bound, hence max+1.
        count =Random.Range(min, max+1);
        for(int i=0;i< count; i++)
        {
            Vector3 temp_xyz = new Vector3(Random.Range(-10f, 10f), Random.Range(transform.position.y + 8.0f, transform.position.y + 12.0f),Random.Range(-1f, 8f));
            temp_xyz += xyz;
            // Both arguments are integers, so k is 0 or 1.
            float k = Random.Range(0, 2);
            if (k == 0)
            {
                temp = Instantiate(cloud, transform.position + temp_xyz, cloud.transform.rotation);
            }
            else
            {
                temp = Instantiate(cloud2, transform.position + temp_xyz, cloud2.transform.rotation);
            }
            if (temp != null)
            {
                clouds.Add(temp);
            }
            
        }
        StartCoroutine(timer());        
    }

    IEnumerator timer()
    {
        
        yield return new WaitForSeconds(control.boostDuration/2f); 
        foreach (GameObject element in clouds)
        {
            Destroy(element);
        }
        clouds.Clear();
        this.GetComponent<cloudsManager>().enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (up)
        {
            foreach(GameObject obj in clouds)
            {
                // The step is speed units per frame and is not scaled by deltaTime.
                obj.transform.Translate(-Vector3.forward * speed);
                if (obj.transform.position.z < this.transform.position.z-5.0f)
                {
                    // A recycled cloud is placed back in a random box ahead of this object.
                    obj.transform.position = transform.position + xyz + new Vector3(Random.Range(-10f, 10f), Random.Range(8.0f, 12.0f), Random.Range(-1f, 8f));
                }
            }
        }
        
    }
}
