using UnityEngine;

public class TranslateDown : MonoBehaviour
{
    float timer;
	// Use this for initialization
	void Start () {
       
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;

        // Waits 2 seconds, then slides down 0.7 units per second for 3 seconds before
        // deactivating.
        if (timer > 2)
        {
            transform.Translate(Vector3.down * Time.deltaTime * 0.7f);
        }
        if (timer > 5)
        {
            gameObject.active = false;
        }

	}
}
