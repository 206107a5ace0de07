/*
 * Plays a one-shot pop on the object's scale and then removes itself. It starts at 80% of its
 * size, grows at 1.5 units per second to 110%, and shrinks back to the original size. With a start
 * scale of 1, the rise from 0.8 to 1.1 takes 0.2 seconds and the fall to 1.0 takes about 0.07
 * seconds.
 */
using UnityEngine;

public class ButtonClickEffect : MonoBehaviour {

	float timer;
	float speed;
	float start_x;
	int step;

	void Start () {
			start_x = transform.localScale.x;
			transform.localScale = new Vector3 (transform.localScale.x * 0.8f, transform.localScale.y * 0.8f, transform.localScale.z * 0.8f);
			speed = 1.5f;
	}
	


	void Update () {
		// All three axes are driven from the x scale, so the object ends uniformly scaled at
		// start_x.
		float sc = transform.localScale.x;
		timer += Time.deltaTime;
		if (step == 0) {
			transform.localScale = new Vector3 (sc + Time.deltaTime * speed, sc + Time.deltaTime * speed, sc + Time.deltaTime * speed);
			if(transform.localScale.x > start_x * 1.1f){
				transform.localScale = new Vector3(start_x * 1.1f, start_x * 1.1f, start_x * 1.1f);
				step = 1;
			}
		} else {
			transform.localScale = new Vector3 (sc - Time.deltaTime * speed, sc - Time.deltaTime * speed, sc - Time.deltaTime * speed);
			if(transform.localScale.x < start_x){
					transform.localScale = new Vector3(start_x, start_x, start_x);
					Destroy(this);
			}
		}
	}
}
