using UnityEngine;


public class miniMap : MonoBehaviour
{
    public GameObject imposter;
    public GameObject itm;

	// Use this for initialization
	void Start () {
		
	}
    public void CreateOnMap(GameObject obj)
    {
        if (obj.tag == "Player")
        {
            GameObject o = Instantiate(imposter, transform.position, itm.transform.rotation);
            o.transform.parent = transform;
            o.transform.localPosition = Vector3.zero;
            o.transform.localEulerAngles = Vector3.zero;
            o.transform.localScale = new Vector3(0.063f, 0.063f, 0.063f);
            o.GetComponent<miniMapPic>().target = obj;
            o.GetComponent<miniMapPic>().activate = true;
            o.GetComponent<miniMapPic>().Impostor = true;
        }
        else
        {
            GameObject i = Instantiate(itm, transform.position, itm.transform.rotation);
            i.transform.parent = transform;
            i.transform.localPosition = Vector3.zero;
            i.transform.localEulerAngles = Vector3.zero;
            i.transform.localScale = new Vector3(0.063f, 0.063f, 0.063f);
            i.GetComponent<miniMapPic>().target = obj;
            i.GetComponent<miniMapPic>().activate = true;
        }
        
    }

}
