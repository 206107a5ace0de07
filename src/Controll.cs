using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The hero that the player and every bot play. The prefab holds it disabled; GameManager enables
/// it and sets startPlay when the countdown ends. The weapon's trigger reports its hits through
/// CollisionDo.
/// </summary>
public class Controll : MonoBehaviour {

	public bool Bot;
	public float speed;
	public bool startPlay;
	public Sprite Icon;
	public GameObject weapon;

	public int killCount;
	public int killCountRowMax;
	int killCountRow;

	public float bonusKillerTime;
	public float attackDelay;
	public float ad_temp;
	public float iAttack;
	public float iAttackMax;

	float speedUp = 1;
	float speedTimer;
	GameObject weaponSkin;
	GameManager gm;

	void Awake () {
		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		// Bot is set after Instantiate, so the hat waits until the end of the frame.
		Invoke ("WearHat", 0);
	}

	void WearHat () {
		int hat = Bot ? Random.Range (0, gm.Hats.Length) : PlayerPrefs.GetInt ("CurHat");
		GameObject h = Instantiate (gm.Hats [hat], transform.position + Vector3.up, transform.rotation);
		h.transform.parent = transform;
	}

	void Start () {
		// The speed reward is owed like WeaponStart, and used up in this match.
		if (!Bot && PlayerPrefs.GetInt ("SpeedUp") == 1) {
			speedUp = 1.5f;
			PlayerPrefs.SetInt ("SpeedUp", 0);
		}
		if (GameObject.Find ("miniMap")) {
			GameObject.Find ("miniMap").GetComponent<miniMap> ().CreateOnMap (gameObject);
		}
	}

	void Update () {
		if (!startPlay) {
			return;
		}
		if (ad_temp < attackDelay) {
			ad_temp += Time.deltaTime;
		}
		if (iAttack > 0) {
			iAttack -= Time.deltaTime;
			if (iAttack <= 0) {
				iAttack = 0;
				killCountRow = 0;
				Destroy (weaponSkin);
				gm.NewItem (Random.Range (0, 4));
			}
		}
		// The weapon strikes when the slash is ready: its trigger is enabled then.
		weapon.GetComponent<Collider> ().enabled = iAttack > 0 && ad_temp >= attackDelay;
		speedTimer -= Time.deltaTime;

		Vector3 way = Vector3.zero;
		if (!Bot) {
			if (Input.GetMouseButton (0)) {
				way = new Vector3 (Input.mousePosition.x - Screen.width / 2, 0, Input.mousePosition.y - Screen.height / 2);
			}
		} else {
			GameObject target = Nearest (iAttack > 0 ? Rivals () : GameObject.FindGameObjectsWithTag ("Box"));
			if (target) {
				way = target.transform.position - transform.position;
				way.y = 0;
			}
		}
		if (way.magnitude > 0.01f) {
			float s = (Bot ? speed : gm.playerSpeed) * speedUp * (speedTimer > 0 ? 1.5f : 1);
			transform.position += way.normalized * s * Time.deltaTime;
		}
	}

	GameObject[] Rivals () {
		List<GameObject> heroes = new List<GameObject> ();
		heroes.AddRange (GameObject.FindGameObjectsWithTag ("Player"));
		heroes.AddRange (GameObject.FindGameObjectsWithTag ("Enemy"));
		heroes.RemoveAll (h => h == gameObject || !h.GetComponent<Controll> ());
		return heroes.ToArray ();
	}

	GameObject Nearest (GameObject[] all) {
		GameObject near = null;
		foreach (GameObject o in all) {
			if (!near || (o.transform.position - transform.position).magnitude < (near.transform.position - transform.position).magnitude) {
				near = o;
			}
		}
		return near;
	}

	/// <summary>
	/// Handed over by a crate: 0 to 3 arm the hero, 4 and up make it faster for a few seconds.
	/// </summary>
	public void TakeItem (int num) {
		if (num < 4) {
			Destroy (weaponSkin);
			weaponSkin = Instantiate (gm.WeaponSkins [num], weapon.transform.position, weapon.transform.rotation);
			weaponSkin.transform.parent = weapon.transform;
			iAttack = iAttackMax + bonusKillerTime;
			bonusKillerTime = 0;
			killCountRow = 0;
		} else {
			speedTimer = 3;
		}
	}

	public void CollisionDo (GameObject other) {
		Controll rival = other.GetComponent<Controll> ();
		if (!enabled || !rival || rival == this || !rival.enabled || iAttack <= 0 || ad_temp < attackDelay) {
			return;
		}
		ad_temp = 0;
		killCount++;
		killCountRow++;
		if (killCountRow > killCountRowMax) {
			killCountRowMax = killCountRow;
		}
		rival.Die ();
	}

	void Die () {
		enabled = false;
		gm.SetPlayerPlace (gameObject, Bot);
		gm.GetKill ();
		Destroy (GetComponent<Rigidbody> ());
		Destroy (this);
		foreach (Transform t in transform) {
			if (t.name == "deadAnim") t.gameObject.SetActive (true);
		}
	}

	public void StopAnimator () {
		startPlay = false;
	}
}
