/*
 * Locks or unlocks the parent UI Button at start from saved PlayerPrefs flags. A flag of 1 under
 * Skin or Hat plus the parent's name enables the button and removes this lock object; otherwise
 * the button stays disabled.
 */
using UnityEngine;

public class LockSkin : MonoBehaviour {

	public bool skin;
	public bool hat;

	float timer;

	public void Start () 
	{
		if (skin) {
			if (PlayerPrefs.GetInt ("Skin" + transform.parent.name) == 1) {
				transform.parent.GetComponent<UnityEngine.UI.Button>().enabled = true;
				Destroy (gameObject);
			} else {
				transform.parent.GetComponent<UnityEngine.UI.Button>().enabled = false;
			}
		}

		if (hat) {
			if (PlayerPrefs.GetInt ("Hat" + transform.parent.name) == 1) {
				transform.parent.GetComponent<UnityEngine.UI.Button>().enabled = true;
				Destroy (gameObject);
			} else {
				transform.parent.GetComponent<UnityEngine.UI.Button>().enabled = false;
			}
		}
	}
	
	void Update () 
	{ 
	}
}
