/*
 * Eases the camera each frame toward a point 30 units above and 15 behind the hero. After
 * SetFieldView, it also ramps the main camera's orthographic size toward a target at 7 units per
 * second.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour {

	public float speed;
	public GameObject hero;
	float view;
	bool doview;
	float correct;

	void Start () 
	{
		view = 60;	
	}

	void LateUpdate () 
	{
		if (hero) {
				transform.position = Vector3.Lerp (transform.position, hero.transform.position + new Vector3 (0, 30f, -15), Time.deltaTime * speed);
		}
		if (doview) {
				Camera.main.orthographicSize += Time.deltaTime * correct *  7;
				if(correct == 1){
					if (Camera.main.orthographicSize > view) {
						Camera.main.orthographicSize = view;
						doview = false;
					}
				} else {
					if (Camera.main.orthographicSize < view) {
						Camera.main.orthographicSize = view;
						doview = false;
					}
				}
		}
	}



	/// <summary>
	/// vec.x is the target size and vec.y the direction. A value of 1 grows until the target is
	/// passed; any other value uses the shrinking check.
	/// </summary>
	public void SetFieldView(Vector2 vec){
			view = vec.x;
			correct = vec.y;
			doview = true;
	}
}
