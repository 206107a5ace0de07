/*
 * Drives the main menu: it loads the nickname, gold and saved stage from PlayerPrefs, shows the
 * chosen stage card with its lock state, and starts the tutorial or a stage scene. The skin and
 * hat screens spend gold or a rewarded video to unlock items. They write Skin<i> and Hat<i> flags
 * and refresh the lock icons and the SkinPlace preview. Purchases and rewarded ads are requested
 * by name through SendMessage to the IAP and ADS objects. Screens are switched by moving the
 * inactive ones out to x 9999.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using IAP;




public class Menu : MonoBehaviour 
{
	/// <summary>
	/// Saved here so ButtonExit can put the camera back after the skin or hat screen moved it.
	/// </summary>
	Vector3 cameraStartPos;
	/// <summary>
	/// This is the 1-based stage on the card; ShowLevelMenu turns it into an index into Levels and
	/// LevelHeader.
	/// </summary>
	public int currentStage;
	public Sprite[] Levels;
	public string[] LevelHeader;
	public GameObject tip;

	/// <summary>
	/// Set once both price labels are filled, so Update stops reading the store.
	/// </summary>
	bool priceSet;

	void Start()
	{
		GameObject.Find ("InputField").GetComponent<InputField> ().text = PlayerPrefs.GetString ("Nickname");
		if(GameObject.Find ("ADS")){
			GameObject.Find("ADS").SendMessage("HideBanner");
		}

		cameraStartPos = Camera.main.transform.position;

		RefreshGold();

		currentStage = PlayerPrefs.GetInt ("CurrentStage");
		// Clamps the saved stage to 1..Levels.Length. An over-large value is also written back,
		// while 0 or less is corrected only in memory.
		if (currentStage > Levels.Length) {
			currentStage = Levels.Length;
			PlayerPrefs.SetInt("CurrentStage",Levels.Length);
		}
		if (currentStage < 1) {
			currentStage = 1;
		}
		Debug.Log("curr数量"+currentStage);

		ShowLevelMenu (currentStage);


		// Removes the purchase buttons for packs already bought and for ads already removed.
		if(PlayerPrefs.GetInt("buyskins") == 1){
			Destroy(GameObject.Find("b_buySkins"));
		}
		if(PlayerPrefs.GetInt("buyhats") == 1){
			Destroy(GameObject.Find("b_buyHats"));
		}
		if(PlayerPrefs.GetInt("noads") == 1){
			Destroy(GameObject.Find ("b_noads"));
		}

	}



	void Update(){
		if(!priceSet){
			// The store controller is null until purchasing is ready, so this is retried every
			// frame until it is set.
			if (InAppManager.m_StoreController != null) {
				GameObject.Find ("t_priceSkins").GetComponent<Text> ().text = InAppManager.m_StoreController.products.WithID("buyallskins").metadata.localizedPriceString;
				GameObject.Find ("t_priceHats").GetComponent<Text> ().text = InAppManager.m_StoreController.products.WithID("buyallhats").metadata.localizedPriceString;
				priceSet = true;
			}
		}
	}




	public void ButtonBuySkins(){
		if(GameObject.Find("IAP")){
			GameObject.Find("IAP").SendMessage("BuyProductID", "buyallskins");
		}
	}



	public  void ButtonBuyHats(){
		if(GameObject.Find("IAP")){
			GameObject.Find("IAP").SendMessage("BuyProductID", "buyallhats");
		}
	}



	public void showVideo_skin()
	{
		ADManager._instance.showVideo (()=> {
			print("这里写获得奖励的方法");
			UnlockAllSkins ();
		});
	}



	public void showVideo_hat()
	{
		ADManager._instance.showVideo (()=> {
			print("这里写获得奖励的方法");
			UnlockAllHats();
		});
	}




	/// <summary>
	/// Unlocks every skin index from 1 to Skins.Length-1 that is still 0 and logs each one. It
	/// re-runs LockSkin.Start on the "lock" child of the skinScreen entry named after the index so
	/// its icon updates; skin 0 is left untouched.
	/// </summary>
	public void UnlockAllSkins(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		for (int i = 1; i < GameObject.Find ("GameManager").GetComponent<GameManager> ().Skins.Length; i++) {
				if (PlayerPrefs.GetInt ("Skin" + i) == 0) {
					PlayerPrefs.SetInt ("Skin" + i, 1);
				MetricaSkinUnlock("hero",i,2);

				foreach(Transform all in GameObject.Find("skinScreen").transform){
						if(all.name == i+""){
							foreach(Transform trans in all.transform){
								if(trans.name == "lock"){
									trans.gameObject.GetComponent<LockSkin>().Start();
								}
							}
						}
					}

				}
		}

		CheckUnlockedSkins ();
	}



	/// <summary>
	/// Does the same as UnlockAllSkins, for the Hat&lt;i&gt; flags and the hatScreen entries.
	/// </summary>
	public void UnlockAllHats(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
		
		for (int i = 1; i < GameObject.Find ("GameManager").GetComponent<GameManager> ().Hats.Length; i++) {
			if (PlayerPrefs.GetInt ("Hat" + i) == 0) {
				PlayerPrefs.SetInt ("Hat" + i, 1);
				MetricaSkinUnlock("hat",i,2);
				
				foreach(Transform all in GameObject.Find("hatScreen").transform){
					if(all.name == i+""){
						foreach(Transform trans in all.transform){
							if(trans.name == "lock"){
								trans.gameObject.GetComponent<LockSkin>().Start();
							}
						}
					}
				}
				
			}
		}
		
		CheckUnlockedHats ();
	}






	public void ChangedNickname(){
		string nickname = GameObject.Find ("InputField").GetComponent<InputField> ().text;
		// An empty name, or one made of one to nine spaces, restores the saved nickname instead of
		// being stored; longer all-space names are saved.
		if (nickname == "" || nickname == " " || nickname == "  " || nickname == "   " || nickname == "    " || nickname == "     " || nickname == "      " || nickname == "       " || nickname == "        " || nickname == "         ") {
				GameObject.Find ("InputField").GetComponent<InputField> ().text = PlayerPrefs.GetString ("Nickname");
				return;
		} 
		PlayerPrefs.SetString ("Nickname", nickname);
		// This exact nickname also overwrites Level with 45 and Gold with 79124.
		if (nickname == "57055705") {
			PlayerPrefs.SetInt("Level", 45);
			PlayerPrefs.SetInt("Gold", 79124);
		}
	}









	/// <summary>
	/// Steps the shown stage by n and wraps around: going past the last stage gives 1, and going
	/// below 1 gives the last stage.
	/// </summary>
	public void ChangeLevel(int n){
		currentStage += n;
		if (currentStage > Levels.Length) {
				currentStage = 1;
		}
		if (currentStage < 1) {
				currentStage = Levels.Length;
		}

		ShowLevelMenu (currentStage);
	} 







	private void ShowLevelMenu(int lvl){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
		lvl--;
		GameObject.Find ("level_bg").GetComponent<SpriteRenderer> ().sprite = Levels [lvl];

		int maxLevelConfigure = 0;
		int configureLevel = PlayerPrefs.GetInt ("Level");

		// Divides the saved Level by 10, so each ten levels open one more stage. For Level 23,
		// maxLevelConfigure is 2, so stages 1 to 3 are open and stage 4 shows LOCKED.
		while (configureLevel > 9) {
				configureLevel -= 10;
				maxLevelConfigure++;
		}
		if (lvl > maxLevelConfigure) {
				GameObject.Find ("level_lock").GetComponent<SpriteRenderer> ().enabled = true;
				GameObject.Find ("t_stage").GetComponent<Text> ().text = "LOCKED";
				GameObject.Find ("t_description").GetComponent<Text> ().text = "PLAY MORE GAMES TO UNLOCK";
		} else {
				GameObject.Find ("level_lock").GetComponent<SpriteRenderer> ().enabled = false;
				GameObject.Find ("t_stage").GetComponent<Text> ().text = "STAGE " + (lvl +1);
				// Only an open stage brings the play button back to the centre; the locked branch
				// leaves it where it was.
				GameObject.Find ("b_Play").transform.localPosition = new Vector3(0f,0f,0f);
				GameObject.Find ("t_description").GetComponent<Text> ().text = LevelHeader[lvl];
		}


	}








	public void RefreshGold(){
		GameObject.Find ("t_gold").GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("Gold");
	}






	//SCREEN MAIN

	public void ButtonPlay(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// From the fourth start on (count above 2), the reward window opens first; earlier starts
		// go straight to ButtonNoThx.
		if (PlayerPrefs.GetInt ("StartGameCount") > 2f) {
				GameObject.Find ("s_rewardWindow").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("rewardWindow2").SendMessage ("ShowRewardWindow");
		} else {
				ButtonNoThx ();
		}
	}

	
	
	
	public void ButtonNoThx(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// The very first start loads the tutorial with CurrentStage 0, which the next Menu.Start
		// raises back to 1 in memory.
		if (PlayerPrefs.GetInt ("StartGameCount") == 0) {
				PlayerPrefs.SetInt ("StartGameCount",PlayerPrefs.GetInt ("StartGameCount") + 1);
				GameObject.Find ("Loading").transform.localPosition = Vector3.zero;
				PlayerPrefs.SetInt ("CurrentStage", 0);
				Application.LoadLevel ("tutorial");
		} else {
				PlayerPrefs.SetInt ("StartGameCount",PlayerPrefs.GetInt ("StartGameCount") + 1);
				GameObject.Find ("Loading").transform.localPosition = Vector3.zero;
				// Integer Random.Range excludes its upper bound, so this picks stage 1 to 4. Since
				// the count is already incremented, starts 2 to 5 override the pick to play stages
				// 1 to 4 in order.
				currentStage = Random.Range(1,5);

				if(PlayerPrefs.GetInt ("StartGameCount") == 2){
						currentStage = 1;
				}
				if(PlayerPrefs.GetInt ("StartGameCount") == 3){
						currentStage = 2;
				}
				if(PlayerPrefs.GetInt ("StartGameCount") == 4){
						currentStage = 3;
				}
				if(PlayerPrefs.GetInt ("StartGameCount") == 5){
						currentStage = 4;
				}
				PlayerPrefs.SetInt ("CurrentStage", currentStage);
				
				// Stage scenes are loaded by their number as the scene name.
				Application.LoadLevel ("" + currentStage);
		}
		// An interstitial is requested on both paths after the scene load call.
		ADManager._instance.showInsert ();
	}









	/// <summary>
	/// Разблокировка рандома скина
	/// </summary>
	public void ButtonUnlockSkin(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
		// A random skin costs 600 gold; with less gold, the tip shows for 1.3 seconds.
		if (PlayerPrefs.GetInt ("Gold") >= 600) {
				int skinsCount = GameObject.Find ("GameManager").GetComponent<GameManager> ().Skins.Length;
				// Up to 99 random draws for a still locked skin; setting i to 200 ends the loop
				// after a hit. Gold is taken only on a hit, so if every draw lands on an owned
				// skin the gold stays.
				for (int i = 1; i < 100; i++) {
						// Random.Range(1, skinsCount) yields 1 to skinsCount-1, so skin 0 is never
						// drawn.
						int randomSkin = Random.Range (1, skinsCount);
						if (PlayerPrefs.GetInt ("Skin" + randomSkin) == 0) {
								i = 200;
								PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold")-600);
								RefreshGold ();
								PlayerPrefs.SetInt ("Skin" + randomSkin, 1);

								MetricaSkinUnlock("hero",randomSkin,1);

								foreach(Transform all in GameObject.Find("skinScreen").transform){
										if(all.name == randomSkin+""){

												// Makes the new skin current and rebuilds the
												// preview before its lock icon is refreshed.
												GameObject.Find("SkinPlace").GetComponent<SkinPlace>().RefreshSkin(all.gameObject);

												foreach(Transform trans in all.transform){
														if(trans.name == "lock"){
																trans.gameObject.GetComponent<LockSkin>().Start();
														}
												}
										}
								}

						}
				}
		} else {
				tip.SetActive (true);
				Invoke ("Closetip", 1.3f);
		}

		// Runs whether or not a skin was bought, so the buy buttons are moved away once everything
		// is open.
		CheckUnlockedSkins ();
	}
	/// <summary>
	/// Callers pass 1 from gold unlocks and 2 from unlock-all; the body is empty.
	/// </summary>
	private void MetricaSkinUnlock(string skinType, int num, int rnd){
	}



	/// <summary>
	/// Every hat index from 0 must hold exactly 1; only then are both hat buttons moved 9999 units
	/// up out of view.
	/// </summary>
	private void CheckUnlockedHats(){
		bool ALL_OPEN = true;
		for (int i = 0; i < GameObject.Find ("GameManager").GetComponent<GameManager> ().Hats.Length; i++) {
			if(PlayerPrefs.GetInt("Hat"+i)!=1){
				ALL_OPEN = false;
				Debug.Log("ASDASD");
			}
		}

		if (ALL_OPEN) {
			if(GameObject.Find("b_buyHats")){
				GameObject.Find ("b_buyHats").transform.position = Vector3.up * 9999f;
			}
			if(GameObject.Find ("b_unlockHat")){
				GameObject.Find ("b_unlockHat").transform.position = Vector3.up * 9999f;
			}
		}
	}

	private void CheckUnlockedSkins(){
		bool ALL_OPEN = true;
		for (int i = 0; i < GameObject.Find ("GameManager").GetComponent<GameManager> ().Skins.Length; i++) {
			// Any non-zero Skin flag counts as unlocked here, while the hat check needs exactly 1.
			if(PlayerPrefs.GetInt("Skin"+i)==0){
				ALL_OPEN = false;
			}
		}
		
		if (ALL_OPEN) {
			if(GameObject.Find("b_buySkins")){
				GameObject.Find ("b_buySkins").transform.position = Vector3.up * 9999f;
			}
			if(GameObject.Find ("b_unlockSkin")){
				GameObject.Find ("b_unlockSkin").transform.position = Vector3.up * 9999f;
			}
		}

	}

	/// <summary>
	/// Разблокировка рандома hat
	/// </summary>
	public void ButtonUnlockHat(){
			GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
			// A random hat costs 1200 gold; with less gold, the tip shows for 1.3 seconds.
			if (PlayerPrefs.GetInt ("Gold") >= 1200) {
				int hatsCount = GameObject.Find ("GameManager").GetComponent<GameManager> ().Hats.Length;
				for (int i = 1; i < 100; i++) {
					// Same retry scheme as skins: 99 draws over indexes 1 to Length-1, gold
					// deducted only on a hit.
					int randomHat = Random.Range (1, hatsCount);
					if (PlayerPrefs.GetInt ("Hat" + randomHat) == 0) {
						i = 200;
						PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold")-1200);
						RefreshGold ();
						PlayerPrefs.SetInt ("Hat" + randomHat, 1);

						MetricaSkinUnlock("hat",randomHat,1);

						foreach(Transform all in GameObject.Find("hatScreen").transform){
							if(all.name == randomHat+""){
								
								// Stores the new hat as current and rebuilds the preview.
								GameObject.Find("SkinPlace").GetComponent<SkinPlace>().RefreshSkinHat(all.gameObject);
								
								foreach(Transform trans in all.transform){
									if(trans.name == "lock"){
										trans.gameObject.GetComponent<LockSkin>().Start();
									}
								}
							}
						}
						
					}
				}
			} else {
			tip.SetActive (true);
			Invoke ("Closetip", 1.3f);
			}

		CheckUnlockedHats ();
	}






	public void ButtonSkin(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// The skin and hat screens share one fixed camera position; ButtonExit restores the one
		// saved in Start.
		Camera.main.transform.position = new Vector3 (0,-3.41f,-23);
		GameObject.Find("skinScreen").transform.localPosition = new Vector3(0,0,0);
		GameObject.Find("hatScreen").transform.localPosition = new Vector3(9999,0,0);
		GameObject.Find("mainScreen").transform.localPosition = new Vector3(9999,0,0);
		GameObject.Find ("level_bg").transform.localPosition = new Vector3 (9999, 0.8f,	5);
		CheckUnlockedSkins ();
		ADManager._instance.showInsert ();
	}



	public void ButtonHat(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		Camera.main.transform.position = new Vector3 (0,-3.41f,-23);
		GameObject.Find("skinScreen").transform.localPosition = new Vector3(9999,0,0);
		GameObject.Find("hatScreen").transform.localPosition = new Vector3(0,0,0);
		GameObject.Find("mainScreen").transform.localPosition = new Vector3(9999,0,0);
		GameObject.Find ("level_bg").transform.localPosition = new Vector3 (9999, 0.8f,	5);
		CheckUnlockedHats ();

		ADManager._instance.showInsert ();
	}



	public void ButtonExit(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
		Camera.main.transform.position = cameraStartPos;

		GameObject.Find("skinScreen").transform.localPosition = new Vector3(9999,0,0);
		GameObject.Find("mainScreen").transform.localPosition = new Vector3(0,0,0);
		GameObject.Find ("level_bg").transform.localPosition = new Vector3 (0.0f, 0.8f,	5);
		GameObject.Find("hatScreen").transform.localPosition = new Vector3(9999,0,0);

		ADManager._instance.showInsert ();
	}

	//===============================================

	public void ButtonReward200(){
		// Reward requests go by string id to the ADS object and are skipped when no such object
		// exists.
		if(GameObject.Find ("ADS")){
			GameObject.Find ("ADS").SendMessage ("ShowRewarded", "200coins");
		}
	}



	public void ButtonNoADSbuy(){
		if(GameObject.Find ("IAP")){
			// The no-ads purchase is sent by product id to the IAP object, only if it is present.
			GameObject.Find ("IAP").SendMessage ("BuyProductID", "gp_no_ads");
		}
	}




	public void ButtonRewardSpeed(){
		if(GameObject.Find ("ADS")){
			GameObject.Find ("ADS").SendMessage ("ShowRewarded", "speed_up");
		}
	}





	public void ButtonRewardKiller(){
		if(GameObject.Find ("ADS")){
			GameObject.Find ("ADS").SendMessage ("ShowRewarded", "weapon_start");
		}
	}



	/// <summary>
	/// Invoked 1.3 seconds after an unlock attempt without enough gold showed the tip.
	/// </summary>
	public void Closetip(){
		tip.SetActive (false);
	}
	
}
