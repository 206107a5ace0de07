using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class Rotate : MonoBehaviour
{
    public Vector3 RotVector3;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        // RotVector3 is degrees per second per axis; deltaTime keeps the speed frame-rate
        // independent.
        transform.Rotate(RotVector3 * Time.deltaTime);
    }

	
}
