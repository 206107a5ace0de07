/*
 * Draws a bar for the grandparent hero's iAttack against iAttackMax. Its width is 0.01 plus the
 * ratio, so 3 of 6 gives 0.51. The parent sits at 999 until the ratio is above zero, then follows
 * the hero.
 */
using UnityEngine;

public class RefreshKiller : MonoBehaviour {

	GameObject hero;
	GameObject par;

	void Awake(){
		hero = transform.parent.parent.gameObject;	
		par = transform.parent.gameObject;
		par.transform.localPosition = new Vector3 (999,999,999);
	}



	
	void Update () {
		if (hero.GetComponent<Controll> ()) {

				float max = hero.GetComponent<Controll> ().iAttackMax;
				// With iAttackMax at 0 or below, nothing is updated, so no division by zero
				// happens.
				if (max > 0) {
						float x = hero.GetComponent<Controll> ().iAttack * (1.0f / max);
						transform.localScale = new Vector3 (0.01f + x, 1, 1);
						if (x <= 0) {
								par.transform.localPosition = new Vector3 (999, 999, 999);
						} else {
								par.transform.position = hero.transform.position;
						}
				}
		}
	}	
}
