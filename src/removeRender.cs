/*
 * Hides the mesh at Awake by disabling its MeshRenderer; the object stays active.
 */
using UnityEngine;

public class removeRender : MonoBehaviour {


    void Awake()
    {
        GetComponent<MeshRenderer>().enabled = false;
    }
}
