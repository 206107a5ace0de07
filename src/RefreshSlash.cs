/*
 * Scales a bar to ad_temp divided by attackDelay from the grandparent hero's Controll; for
 * example, 0.25 of 0.5 gives 0.5. The parent is parked at 999 once the bar reaches 1 and otherwise
 * follows the hero.
 */
using UnityEngine;

public class RefreshSlash : MonoBehaviour {
	
	GameObject hero;
	GameObject par;

	void Awake(){
		hero = transform.parent.parent.gameObject;	
		par = transform.parent.gameObject;
	}


	void Update () {

		if (hero.GetComponent<Controll> ()) {
		
				float ad = hero.GetComponent<Controll> ().attackDelay;
				float x = hero.GetComponent<Controll> ().ad_temp * (1.0f / ad);
				transform.localScale = new Vector3 (x, 1, 1);
				if (x >= 1) {
						par.transform.localPosition = new Vector3 (999, 999, 999);
				} else {
						par.transform.position = hero.transform.position;
				}
		}
	}	
}
