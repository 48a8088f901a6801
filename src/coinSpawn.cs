/*
 * Spawns coin rows at z offsets from this object. spawn is a coroutine that lays either a jump
 * arc, whose shape calcArc recomputes from control's HorizontalSpeed and AirTime, or a flat line
 * of coincount coins, one per delay. Each coin receives this spawner's control through its spawned
 * component. Nothing spawns while active is false.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class coinSpawn : MonoBehaviour
{
    public controller control;
    public GameObject coin;
    [System.NonSerialized]
    public float min = 2.0f;
    float a;
    float b;
    float c;
    float dt;
    float dx;
    float span;
    int coincount = 13;
    float max = 5.0f;
    public bool active = true;
    // Start is called before the first frame update
    void Start()
    {
        control = GameObject.FindGameObjectWithTag("control").GetComponent<controller>();
        
    }

    

    /// <summary>
    /// x is lane*3-3, so lanes 0, 1 and 2 give -3, 0 and 3; the min parameter shadows the field.
    /// </summary>
    public IEnumerator spawn(float min,float offset,float lane,bool arc = true,int coincount = 13)
    {
        if (active)
        {
            float i = 0;
            if (arc)
            {
                while (true)
                {
                    calcArc();
                    // Height is min plus the calcArc parabola at i, and i steps by dx until it
                    // passes span.
                    GameObject temp = Instantiate(coin, new Vector3(lane * 3.0f - 3.0f, min + (a * i * i + b * i) + c, transform.position.z + offset), coin.transform.rotation);
                    temp.GetComponent<spawned>().control = control;
                    i += dx;
                    if (i > span)
                    {
                        i = 0;
                        break;
                    }
                    yield return new WaitForSeconds(0.066f);
                }
            }
            else
            {
                while (true)
                {
                    GameObject temp = Instantiate(coin, new Vector3(lane * 3.0f - 3.0f, min, transform.position.z + offset), coin.transform.rotation);
                    temp.GetComponent<spawned>().control = control;
                    i += 1;
                    if (i >= coincount)
                    {
                        break;
                    }
                    // Delay shrinks as speed rises, e.g. HorizontalSpeed 15 gives 0.1 s.
                    yield return new WaitForSeconds(1.5f / (control.HorizontalSpeed));
                }
            }

        }
    }

    void show(float i)
    {        
        print(a * i * i + b * i + c);
    }
    /// <summary>
    /// Parabola through (0,0), (span/2,max), (span,0), using the field coincount; e.g. HorizontalSpeed 20, AirTime 0.6
    /// gives span 12, dx 1, peak 5 at i=6.
    /// </summary>
    void calcArc()
    {
        span = control.HorizontalSpeed * control.AirTime;
        dx = span / (coincount - 1);
        dt = span / (coincount - 1)/control.HorizontalSpeed;
        Vector2 z0 = new Vector2(0.0f, 0.0f);
        Vector2 z1 = new Vector2(span / 2, max);
        Vector2 z2 = new Vector2(span, 0.0f);
        // With z0 at 0, b becomes -a*span and c is 0; for span 12, a = 5/(6*-6) = -5/36, so height
        // at i=6 is -5+10 = 5.
        a = max / ((z1.x - z0.x) * (z1.x - z2.x));
        b = (z0.x + z2.x) * -a;
        c = z0.x * (z1.x) * a;        
    }
}
