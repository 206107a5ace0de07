using UnityEngine;

/// <summary>
/// A crate dropped from the air: the first hero that touches it gets its item.
/// </summary>
public class BoxAir : MonoBehaviour {

	public int item;
	bool picked;

	void Start () {
		if (GameObject.Find ("miniMap")) {
			GameObject.Find ("miniMap").GetComponent<miniMap> ().CreateOnMap (gameObject);
		}
	}

	public void SetItem (int num) {
		item = num;
		GameObject i = Instantiate (GameObject.Find ("GameManager").GetComponent<GameManager> ().Items [num], transform.position, transform.rotation);
		i.transform.parent = transform;
	}

	void OnTriggerEnter (Collider other) {
		if (picked || !other.GetComponent<Controll> ()) {
			return;
		}
		picked = true;
		other.GetComponent<Controll> ().TakeItem (item);
		// The tutorial waits for this pick-up to release the enemy.
		GameManager gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		if (gm.tutorStage == 1 || gm.tutorStage == -1) {
			gm.tutorStage = 2;
		}
		Destroy (gameObject);
	}
}
