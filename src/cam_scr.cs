/*
 * Dips the camera when a closed tunnel platform is just ahead. Update raycasts forward from 5
 * units above the parent. On hitting a child of "PlatformTunnelClosed(Clone)", it starts rollCam,
 * which eases the camera 2 units down to a flatter pitch and then back to its saved pose. gate
 * blocks new raycasts until rollCam finishes. If position is set, Start first places the camera at
 * a fixed local offset and tilt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cam_scr : MonoBehaviour
{
    controller control;
    public bool position;
    bool gate;
    int k;
    // Start is called before the first frame update
    void Start()
    {
        control = GameObject.FindGameObjectWithTag("control").GetComponent<controller>();
        if(position)
        {
            this.transform.localPosition = new Vector3(0, 4.0f, -2.858f);
            this.transform.rotation = Quaternion.Euler(27.658290f, 0, 0);
        }
    }

    IEnumerator rollCam(Vector3 dest, Quaternion rot)
    {
        float t = 0;
        float duration = 1.0f;
        Vector3 temp_dest = this.transform.localPosition;
        Quaternion temp_rot = this.transform.rotation;
        while (t < duration)
        {
            t += Time.deltaTime;
            // Lerping from the current value by a growing fraction converges fast; once t reaches
            // duration the fraction is 1 and the target is met exactly.
            this.transform.localPosition = Vector3.Lerp(transform.localPosition, dest, t / duration);
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, rot, t / duration);
            // Early exit when t passes 1.5 - 0.025*HorizontalSpeed: at HorizontalSpeed 40 the dip lasts 0.5 s; below HorizontalSpeed 20
            // the limit exceeds duration, so it never triggers.
            if (t > -0.025f*control.HorizontalSpeed+ 1.5f)
            {
                break;
            }
            yield return new WaitForFixedUpdate();
        }
        // The return pass always runs its full duration, so the saved position and rotation are
        // restored even after an early break.
        t = 0;
        while (t < duration)
        {
            t += Time.deltaTime;
            this.transform.localPosition = Vector3.Lerp(transform.localPosition, temp_dest, t / duration);
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, temp_rot, t / duration);
            yield return new WaitForFixedUpdate();
        }
        this.gate = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!gate && Physics.Raycast(transform.parent.transform.position + new Vector3(0,5,0), Vector3.forward, out RaycastHit obj,2.0f))
        {
            if (obj.collider.transform.parent!=null && obj.collider.transform.parent.name == "PlatformTunnelClosed(Clone)")
            {
                gate = true;
                StartCoroutine(rollCam(transform.localPosition + new Vector3(0, -2, 0), Quaternion.Euler(12.198f, 0.0f, 0.0f)));
            }            
        }
    }
}
