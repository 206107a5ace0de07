/*
 * Spawns minimap markers as children of this object. CreateOnMap clones imposter for Player-tagged
 * objects and itm for the rest, resets the marker's local position and rotation, fixes its scale
 * at 0.063 and hands the target to miniMapPic for tracking.
 */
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
        // Only Player-tagged objects get the Impostor flag, so their marker removes itself once
        // the target has no Controll component.
        if (obj.tag == "Player")
        {
            GameObject pic = Instantiate(imposter, transform.position, itm.transform.rotation);
            pic.transform.parent = transform;
            pic.transform.localPosition = Vector3.zero;
            pic.transform.localEulerAngles = Vector3.zero;
            pic.transform.localScale = new Vector3(0.063f, 0.063f, 0.063f);
            pic.GetComponent<miniMapPic>().target = obj;
            pic.GetComponent<miniMapPic>().activate = true;
            pic.GetComponent<miniMapPic>().Impostor = true;
        }
        else
        {
            GameObject pic = Instantiate(itm, transform.position, itm.transform.rotation);
            pic.transform.parent = transform;
            pic.transform.localPosition = Vector3.zero;
            pic.transform.localEulerAngles = Vector3.zero;
            pic.transform.localScale = new Vector3(0.063f, 0.063f, 0.063f);
            pic.GetComponent<miniMapPic>().target = obj;
            pic.GetComponent<miniMapPic>().activate = true;
        }
        
    }

}
