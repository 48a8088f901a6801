/*
 * Gives this mesh its own material built from the shader, using the parent's texture tiled 10 by
 * 1, the curvature set to curve, horizontal curvature 0 and a fixed relative position. The parent
 * must have a MeshRenderer. Update pushes curve again each frame, so later changes to it show at
 * once.
 */
using UnityEngine;

public class env_child : MonoBehaviour
{
    public Shader shader;
    public float curve;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<MeshRenderer>().material = new Material(shader);
        GetComponent<MeshRenderer>().material.SetTexture("_MainTex", transform.parent.GetComponent<MeshRenderer>().material.mainTexture);
        GetComponent<MeshRenderer>().material.SetTextureScale("_MainTex", new Vector2(10, 1));
        GetComponent<MeshRenderer>().material.SetFloat("_Curvature", curve);
        GetComponent<MeshRenderer>().material.SetFloat("_HorizontalCurvature", 0);
        GetComponent<MeshRenderer>().material.SetVector("_RelativePos", new Vector4(0f, 0f, -0.62f, 0f));
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<MeshRenderer>().material.SetFloat("_Curvature", curve);
    }
}
