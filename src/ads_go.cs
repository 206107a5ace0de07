using UnityEngine;

/// <summary>
/// The ADS object: takes the scenes' ad calls and pays the rewards of the videos. One lives across
/// scenes; a second copy removes itself.
/// </summary>
public class ads_go : MonoBehaviour {

	public bool rewardReady {
		get { return ADManager._instance != null; }
	}

	void Awake () {
		if (GameObject.Find ("ADS")) {
			Destroy (gameObject);
			return;
		}
		gameObject.name = "ADS";
		DontDestroyOnLoad (gameObject);
	}

	public void ShowInterstitial (string placement) {
		if (PlayerPrefs.GetInt ("noads") != 1) {
			ADManager._instance.showInsert ();
		}
	}

	public void HideBanner () {
		ADManager._instance.hideBanner ();
	}

	public void ShowRewarded (string reward) {
		ADManager._instance.showVideo (() => {
			if (reward == "200coins") {
				PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + 200);
				GameObject.Find ("MenuManager").GetComponent<Menu> ().RefreshGold ();
			}
			if (reward == "speed_up") {
				PlayerPrefs.SetInt ("SpeedUp", 1);
			}
			if (reward == "weapon_start") {
				PlayerPrefs.SetInt ("WeaponStart", 1);
			}
			if (reward == "claim_x3") {
				GameObject.Find ("GameManager").GetComponent<GameManager> ().ReceiveClaim ();
			}
		});
	}
}
