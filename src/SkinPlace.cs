/*
 * Shows a preview of the chosen skin. It instantiates Skins[n] from GameManager as its child and
 * strips the gameplay children named downCircle, wayCircle, RefreshSlash, RefreshKiller, deadAnim
 * and playerName. Menu buttons pass themselves in, with their object name parsed as the skin or
 * hat index and saved to PlayerPrefs.
 */
using UnityEngine;

public class SkinPlace : MonoBehaviour {

	GameObject[] skins;

	void Start () {
		skins = GameObject.Find ("GameManager").GetComponent<GameManager> ().Skins;
		PlaceSkin (PlayerPrefs.GetInt ("CurSkin"));
	}





	public void RefreshSkin(GameObject btn){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
		// int.Parse throws if the button's name isn't a number.
		int skin = int.Parse (btn.name);
		PlayerPrefs.SetInt ("CurSkin", skin);
		PlaceSkin (skin);
	}

	public void RefreshSkinHat(GameObject btn){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
		int hat = int.Parse (btn.name);
		PlayerPrefs.SetInt ("CurHat", hat);
		// Only CurHat changes here; the current skin preview is rebuilt after it is stored.
		PlaceSkin (PlayerPrefs.GetInt ("CurSkin"));
	}




	public void PlaceSkin(int num){
		foreach (Transform child in transform) {
			// Destroy is deferred to the end of the frame, so removing children while looping over
			// them doesn't disturb the loop.
			Destroy(child.gameObject);
		}

		GameObject currSkin = Instantiate (skins [num], transform.position, transform.rotation); 


		foreach (Transform trans in currSkin.transform) {
				if(trans.name == "downCircle")Destroy(trans.gameObject);
				if(trans.name == "wayCircle")Destroy(trans.gameObject);
				if(trans.name == "RefreshSlash")Destroy(trans.gameObject);
				if(trans.name == "RefreshKiller")Destroy(trans.gameObject);
				if(trans.name == "deadAnim")Destroy(trans.gameObject);
				if(trans.name == "playerName")Destroy(trans.gameObject);
		}


		
		currSkin.transform.parent = transform;

	}
}
