using UnityEngine;

public class OnRewardButtons : MonoBehaviour
{
    Vector3 startPos;
    GameObject ADS;
	// Start is called before the first frame update
	void Start()
    {
        startPos = transform.localPosition;

        // Parked far off-screen until the first Update decides visibility.
        transform.Translate(Vector3.up * 9999);
        ADS = GameObject.Find("ADS");
        // Destroy is deferred to the end of the frame; disabling first keeps Update from reading a
        // null ADS.
        if (ADS == null) { enabled = false; Destroy(this);}
	}
	// Update is called once per frame
	void Update()
    {
        if (ADS.GetComponent<ads_go>().rewardReady)
        {
            transform.localPosition = startPos;
        }
        else
        {
            transform.localPosition = new Vector3(9999,9999,0);
        }
	}
}
