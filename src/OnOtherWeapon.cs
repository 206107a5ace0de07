/*
 * Forwards each trigger entry on this collider to CollisionDo on the Controll of the object four
 * parents up, if it has one.
 */
using UnityEngine;

public class OnOtherWeapon : MonoBehaviour {
	public GameObject Hero;

	void Start () {
		Hero = transform.parent.parent.parent.parent.gameObject;
	}
	
	void OnTriggerEnter(Collider other){
		if (Hero.GetComponent<Controll>()) {
				Hero.GetComponent<Controll>().CollisionDo(other.gameObject);
		}
	}
}
