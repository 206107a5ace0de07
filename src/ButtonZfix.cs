/*
 * Makes the object pulse forever between its starting x scale and that scale times `scale`, at
 * `speed` units per second, with z held at 1. Zero inspector values fall back to 0.3 and 1.2.
 */
using UnityEngine;

public class ButtonZfix : MonoBehaviour {
	float sc;
	float startSc;
	public float scale;
	public float speed;
	int step;

	void Start () {
		sc = transform.localScale.x;
		startSc = sc;
		if (speed == 0)speed = 0.3f;
		if (scale == 0)scale = 1.2f;
		// Starting in step 1 makes the pulse first shrink below the start size, then grow.
		step = 1;
	}
	
	void Update () {
		if (step == 0) {
			sc += Time.deltaTime * speed;	
			transform.localScale = new Vector3(sc,sc,1);
			if(sc > startSc * scale){
				step = 1;
			}
		} else {
			sc -= Time.deltaTime * speed;	
			transform.localScale = new Vector3(sc,sc,1);
			if(sc < startSc){
				step = 0;
			}
		}
	}


}
