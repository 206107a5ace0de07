/*
 * Runs one match, or stays idle when inMenu is set. Awake spawns the player's saved skin at a
 * random Respawn point, or switches to tutorial mode when the scene has none. Update counts down
 * to the start while CreatePlayer fills the remaining points with bots, drops crates through
 * NewItem once play begins, and notices when one player remains or the player's Rigidbody is gone.
 * FinishGameOnce then ranks players through SetPlayerPlace, pays gold and advances the saved
 * level. The button handlers leave through a claim, a rating window or the main menu, all sharing
 * PlayerPrefs keys.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

	public bool inMenu;
	public bool gameFinished;
	public float playerSpeed;

	public GameObject[] Skins;
	public GameObject[] Hats;
	public GameObject BoxAir;
	public GameObject[] Items;
	public GameObject[] WeaponSkins;
	/// <summary>
	/// Seconds until the next mid-match crate. itemTimerLonger grows by one per drop, so after the
	/// first 2 s the gaps run 1, 2, 3 s and so on.
	/// </summary>
	float itemTimer;
	float itemTimerLonger;
	/// <summary>
	/// Zero means idle. FinishGameOnce starts it at 0.01, and Update shows b_nothx once it passes
	/// 2.2 s.
	/// </summary>
	float timer_hideButton;
	public GameObject PlayerCharacter;
	float timeRestart;

	/// <summary>
	/// Players still in the match. CreatePlayer recounts it from the Player tag, and GetKill lowers
	/// it by one.
	/// </summary>
	public int countPlayers;
	int countPlayersMax;

	public GameObject[] Effects;

	GameObject t_countPlayers;

	float respTimer;
	float startTimer;

	float levelTimer;

	bool gameStarted;
	/// <summary>
	/// Stays 0 while waiting for players and becomes 1 for the countdown until the start.
	/// </summary>
	int startingStage;
	bool startedWeap;
	public bool tutorial;
	GameObject boxAir;
	GameObject EnemyTutor;
	GameObject arrowWeapon;
	[HideInInspector]
	public int tutorStage;
	float tutorTimer;

	GameObject b_nothx;

	GameObject waitPlayers;
	GameObject gameStarting;

	/// <summary>
	/// Becomes 1 once the human takes result slot 12, which narrows later placings to slots 1 to
	/// 11.
	/// </summary>
	int place12busy;

	/// <summary>
	/// Zero means no end detected yet. Any nonzero value is the time since the end condition,
	/// counted up to 1.5 s.
	/// </summary>
	float endTimer;

	bool playerDead;

	bool goldEarned;
	public int goldEarn;

	/// <summary>
	/// Loaded from the saved Level, then cut to its last digit by LevelVisualUI. level10 keeps the
	/// tens plus one.
	/// </summary>
	int level;
	int level10;

	int totalPlayers;

	void Awake () 
	{
		if (!inMenu) {
			level = PlayerPrefs.GetInt ("Level");

			// Pushed far up to keep the end screen out of view; FinishGameOnce brings it back to
			// its local origin.
			GameObject.Find ("GameFinished").transform.Translate (Vector3.up * 9999);

			t_countPlayers = GameObject.Find ("t_countPlayers");

			waitPlayers = GameObject.Find ("waitPlayers");
			gameStarting = GameObject.Find ("gameStarting");
			b_nothx = GameObject.Find ("b_nothx");

			GameObject[] respawnPositions = GameObject.FindGameObjectsWithTag ("Respawn");

			// A scene without Respawn points is the tutorial, which already holds its Player.
			if (respawnPositions.Length != 0) {
				int randPosition = Random.Range (0, respawnPositions.Length);
				PlayerCharacter = Instantiate (
					                    Skins [PlayerPrefs.GetInt ("CurSkin")],
					                    respawnPositions [randPosition].transform.position - new Vector3 (0, 0.2f, 0),
					                    transform.rotation);

				Camera.main.GetComponent<CameraMovement> ().hero = PlayerCharacter;

				// The used point is destroyed so that no bot spawns on it.
				Destroy (respawnPositions [randPosition]);
			} else {
				// if tutorial
				PlayerCharacter = GameObject.FindGameObjectsWithTag ("Player") [0];
				// With 2 here, the end check waits until a single GetKill lowers the count to 1.
				countPlayers = 2;
				// Together with the increment below, the tutorial counts two players in
				// totalPlayers.
				totalPlayers++;
				tutorial = true;
			}
			totalPlayers++;

			gameStarting.active = false;
		}
	}

	void Start () 
	{
		GameObject[] respawnPositions = GameObject.FindGameObjectsWithTag ("Respawn");
		// Awake's Destroy of the player's point takes effect at the end of this first frame, so
		// the point is still counted: the maximum is every player, the player included.
		countPlayersMax = respawnPositions.Length;

		if (!inMenu) {
			itemTimer = 2;

			// The first bot waits past the first frame, when the player's point is gone.
			respTimer = Random.Range (0.05f, 0.31f);

			timeRestart = 4;

			startTimer = 7;

			// LevelVisualUI changes the level field itself, so later reads of level see only its
			// last digit.
			LevelVisualUI (level);
		}

		if (!inMenu) {
			// NotReward rises once per match. From the third match on, the claim label changes,
			// and ReceiveClaim picks its multiplier from the same count.
			PlayerPrefs.SetInt ("NotReward", PlayerPrefs.GetInt ("NotReward") + 1);
			if (PlayerPrefs.GetInt ("NotReward") == 3) {
				GameObject.Find ("text_claim").GetComponent<Text> ().text = "下一关";
			}
			if (PlayerPrefs.GetInt ("NotReward") > 3) {
				GameObject.Find ("text_claim").GetComponent<Text> ().text = "下一关";
			}
		}

		if (tutorial == true) {
			// Stage 1 with a start timer just below zero makes the first Update start play at
			// once. The crate, enemy and arrow stay hidden until the tutorial steps reveal them.
			startingStage = 1;
			startTimer = -0.01f;
			boxAir = GameObject.Find ("Box_air");
			boxAir.active = false;
			EnemyTutor = GameObject.Find ("Enemy");
			EnemyTutor.active = false;
			arrowWeapon = GameObject.Find ("arrowWeapon");
			arrowWeapon.active = false;
		}
	}

	void LevelVisualUI (int lvl) 
	{
		level10 = 1;

		// Splits the saved level into tens and units. For Level 23 the loop leaves level 3 and
		// level10 3, destroys markers c3, c2 and c1, and the labels read 3 and 4.
		while (level > 9) {
			level = level - 10;
			level10++;
		}

		for (int i = level; i > 0; i--) {
			Destroy (GameObject.Find ("c" + i));
		}

		GameObject.Find ("t_levelL").GetComponent<Text> ().text = "" + level10;
		GameObject.Find ("t_levelR").GetComponent<Text> ().text = "" + (level10 + 1);
	}

	void Update () 
	{
		if (tutorial == true) {
			// A click in stage 0 shows the crate. After 1.5 s, stage 1 shows the weapon arrow and
			// parks at -1. Stage 2 releases the enemy, and stage 5, set by GetKill, returns to the
			// menu after 2.5 s. No branch here leaves stages -1 or 3.
			if (tutorStage == 0 && Input.GetMouseButtonDown (0)) {
				Destroy (GameObject.Find ("tutorialMove"));
				boxAir.active = true;
				tutorStage = 1;
			}
			if (tutorStage == 1) {
				tutorTimer = tutorTimer + Time.deltaTime;
				if (tutorTimer > 1.5f) {
					arrowWeapon.active = true;
					tutorStage = -1;
					GameObject.Find ("tutor1").transform.localPosition = new Vector3 (0, 240, 0);
				}
			}
			if (tutorStage == 2) {
				tutorTimer = 0;
				EnemyTutor.active = true;
				arrowWeapon.active = false;
				Destroy (GameObject.Find ("tutor1"));
				EnemyTutor.GetComponent<Controll> ().speed = 5;
				GameObject.Find ("tutor2").transform.localPosition = new Vector3 (0, 240, 0);
				tutorStage = 3;
			}

			if (tutorStage == 5) {
				tutorTimer = tutorTimer + Time.deltaTime;
				if (tutorTimer > 2.5f && tutorTimer < 100) {
					Application.LoadLevel ("MainMenu");
				}
			}
		}

		if (!inMenu) {
			levelTimer = levelTimer + Time.deltaTime;
			if (!gameStarted) {
				// Bots spawn only before the start; after it this timer is no longer read.
				respTimer = respTimer - Time.deltaTime;

				startTimer = startTimer - Time.deltaTime;
				// The countdown appears once startTimer falls below 3.5 s, so with the initial 7 s
				// the first 3.5 s are spent waiting for players.
				if (startingStage == 0 && startTimer < 3.5f) {
					startingStage = 1;
					waitPlayers.active = false;
					gameStarting.active = true;

					GameObject.Find ("s_timer").GetComponent<AudioSource> ().Play ();
				}
				if (startingStage == 1) {
					// With WeaponStart 1, a starter crate is requested on every countdown frame.
					// NewItem puts it on the player and sets WeaponStart to 2, so only the first
					// call gives one.
					if (PlayerPrefs.GetInt ("WeaponStart") == 1) {
						NewItem (Random.Range (0, 4));
					}

					if (GameObject.Find ("t_textStarting")) {
						GameObject.Find ("t_textStarting").GetComponent<Text> ().text = "" + (int)startTimer;
					}

					// At zero, every Player's Controll is enabled. A first weapon crate drops
					// unless a starter was given, and WeaponStart is cleared for the next match.
					if (startTimer <= 0) {
						GameObject.Find ("s_startPlaying").GetComponent<AudioSource> ().Play ();
						if (tutorial == false) {
							Destroy (GameObject.Find ("tutorialMove"));
						}
						waitPlayers.active = false;
						gameStarting.active = false;
						gameStarted = true;
						foreach (GameObject p in GameObject.FindGameObjectsWithTag ("Player")) {
							p.GetComponent<Controll> ().enabled = true;
							p.GetComponent<Controll> ().startPlay = true;
						}
						if (PlayerPrefs.GetInt ("WeaponStart") < 1) {
							NewItem (Random.Range (0, 4));
						}
						PlayerPrefs.SetInt ("WeaponStart", 0);

					}
				}
				// Each bot spawn consumes one Respawn point, and once none remain CreatePlayer
				// does nothing.
				if (respTimer < 0) {
					respTimer = Random.Range (0.05f, 0.31f);
					CreatePlayer ();
				}
			}
			else {
				itemTimer = itemTimer - Time.deltaTime;
				if (itemTimer < 0) {
					// Mid-match crates draw only from index 4 up, which the countdown picks (0 to
					// 3) never reach.
					NewItem (Random.Range (4, Items.Length));
					itemTimer = 1 + itemTimerLonger;
					itemTimerLonger = itemTimerLonger + 1;
				}

				if (!gameFinished) {
					// Whichever condition holds first starts the 1.5 s delay. playerDead marks the
					// player as dead once its Rigidbody has been removed.
					if (endTimer == 0) {
						if (countPlayers <= 1) {
							endTimer = 0.01f;
						}
						if (!PlayerCharacter.GetComponent<Rigidbody> () && !playerDead) {
							endTimer = 0.01f;
							playerDead = true;
						}
					} else {
						endTimer = endTimer + Time.deltaTime;

						if (endTimer > 1.5f) {
							// The tutorial skips the results screen but still marks the game
							// finished, which stops detection.
							if (tutorial == false) {
								FinishGameOnce ();
							}
							gameFinished = true;
							endTimer = 0;
						}
					}
				}
			}

			if (timer_hideButton > 0) {
				timer_hideButton = timer_hideButton + Time.deltaTime;
				if (timer_hideButton > 2.2f) {
					b_nothx.active = true;
					timer_hideButton = 0;
				}
			}
		}
	}

	void FinishGameOnce () 
	{
		// The no-thanks button is hidden now and shown again by Update after 2.2 s.
		b_nothx.active = false;

		timer_hideButton = 0.01f;

		// Counts the finished matches; the third one asks for a rating. Rating saves 99999.
		PlayerPrefs.SetInt ("RatePlayedGame", PlayerPrefs.GetInt ("RatePlayedGame") + 1);
		showRate = PlayerPrefs.GetInt ("RatePlayedGame") == 3;

		GameObject.Find ("GameFinished").transform.localPosition = Vector3.zero;
		Camera.main.GetComponent<CameraMovement> ().SetFieldView (new Vector2 (19, 1));
		if (!playerDead) {
			GameObject.Find ("t_endStatus").GetComponent<Text> ().text = "你赢啦！";
		} else {
			GameObject.Find ("t_endStatus").GetComponent<Text> ().text = "你输了！";
		}

		int cur = PlayerPrefs.GetInt ("CurrentStage");

		// With at most one player left, every Player and Enemy that still has a Controll is placed
		// at the current count and then loses that component.
		if (countPlayers <= 1) {
			foreach (GameObject t in GameObject.FindGameObjectsWithTag ("Player")) {
				if (t.GetComponent<Controll> ()) {
					SetPlayerPlace (t, t.GetComponent<Controll> ().Bot);
					Destroy (t.GetComponent<Controll> ());
				}
			}
			foreach (GameObject t in GameObject.FindGameObjectsWithTag ("Enemy")) {
				if (t.GetComponent<Controll> ()) {
					SetPlayerPlace (t, t.GetComponent<Controll> ().Bot);
					Destroy (t.GetComponent<Controll> ());
				}
			}

			if (!playerDead) {
				GameObject.Find ("s_victory").GetComponent<AudioSource> ().Play ();
			}
		} else {
			if (!playerDead) {
				GameObject.Find ("t_endStatus").GetComponent<Text> ().text = "你输了！";
			}
		}

		// goldEarn was set for the human by SetPlayerPlace just above, so the placing must run
		// before this payout. The payout happens only once per match.
		if (!goldEarned) {
			GameObject.Find ("t_goldEarn").GetComponent<Text> ().text = "" + goldEarn;

			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + goldEarn);

			goldEarned = true;
			// level holds only the last digit here, so a level ending in 9 jumps by two, for
			// example 29 to 31, and CurrentStage goes up. Otherwise Level rises by one.
			if (level == 9) {
				PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 2);
				PlayerPrefs.SetInt ("CurrentStage", PlayerPrefs.GetInt ("CurrentStage") + 1);
			} else {
				PlayerPrefs.SetInt ("Level", PlayerPrefs.GetInt ("Level") + 1);
			}
		}

		ADManager._instance.showInsert ();
	}

	public void GetKill () 
	{
		countPlayers--;

		// The label shows remaining over maximum, for example 7/10.
		t_countPlayers.GetComponent<Text> ().text = countPlayers + "/" + countPlayersMax;

		// In the tutorial the single kill jumps straight to stage 5, which Update turns into a
		// return to the menu.
		if (tutorial) {
			Destroy (GameObject.Find ("tutor2"));
			GameObject.Find ("tutor3").transform.localPosition = new Vector3 (0, 85, 0);
			tutorStage = 5;
		}
	}

	int killCount;
	public void SetPlayerPlace (GameObject pl, bool bot) 
	{
		if (pl.GetComponent<Controll> ()) {
			pl.GetComponent<Controll> ().StopAnimator ();
		}

		if (!bot) {
			// Only the human earns gold: 50, plus 10 per player already gone, 15 per kill and 20
			// per kill of the best streak. With countPlayersMax 10, countPlayers 1, 3 kills and a
			// streak of 2, that is 50 + 90 + 45 + 40 = 225.
			goldEarn = 50 + (countPlayersMax - countPlayers) * 10 + pl.GetComponent<Controll> ().killCount * 15 +
			pl.GetComponent<Controll> ().killCountRowMax * 20;
				
			killCount = pl.GetComponent<Controll> ().killCount;

			GameObject.Find ("t_killsMax").GetComponent<Text> ().text = "" + killCount;
			GameObject.Find ("t_killsRow").GetComponent<Text> ().text = "" + pl.GetComponent<Controll> ().killCountRowMax;
		}

		// The result slot is the current player count. When the count exceeds the free slots, bots
		// get no row, while the human takes slot 12 and reserves it.
		if (countPlayers <= 12 - place12busy) {
			GameObject.Find ("place" + countPlayers).GetComponent<placePlaneMenu> ().SetPlayerText (countPlayers, pl.name, pl.GetComponent<Controll> ().killCount, bot);
		} else {
			if (!bot) {
				place12busy = 1;
				GameObject.Find ("place" + 12).GetComponent<placePlaneMenu> ().SetPlayerText (countPlayers, pl.name, pl.GetComponent<Controll> ().killCount, bot);
			}
		}
	}

	public void NewItem (int num) 
	{
		// Each ItemRespawn object marks a zone. The crate lands at a uniform random x and z inside
		// the zone's scale, centred on its position, at height 0.
		GameObject[] respawnPositions = GameObject.FindGameObjectsWithTag ("ItemRespawn");
		int randPosition = Random.Range (0, respawnPositions.Length);

		if (respawnPositions.Length != 0) {
			float rand_x = Random.Range (respawnPositions [randPosition].transform.position.x - respawnPositions [randPosition].transform.localScale.x / 2, 
				respawnPositions [randPosition].transform.position.x + respawnPositions [randPosition].transform.localScale.x / 2);
			float rand_z = Random.Range (respawnPositions [randPosition].transform.position.z - respawnPositions [randPosition].transform.localScale.z / 2, 
				respawnPositions [randPosition].transform.position.z + respawnPositions [randPosition].transform.localScale.z / 2);
			
			GameObject crate = Instantiate (BoxAir, new Vector3 (rand_x, 0, rand_z), transform.rotation);
			// In starter mode a weapon crate is placed on the player along with a 7 s bonus, and
			// WeaponStart becomes 2 so this happens once.
			if (PlayerPrefs.GetInt ("WeaponStart") == 1) {
				if (num < 4) {
					crate.transform.position = PlayerCharacter.transform.position;
					PlayerCharacter.GetComponent<Controll> ().bonusKillerTime = 7;
					PlayerPrefs.SetInt ("WeaponStart", 2);
					crate.GetComponent<BoxAir> ().SetItem (num);
				}
			} else {
				
				crate.GetComponent<BoxAir> ().SetItem (num);

				// Each crate with index 0 to 3 brings a second crate in the same zone, holding an
				// item from index 4 up.
				if (num < 4) {
					rand_x = Random.Range (respawnPositions [randPosition].transform.position.x - respawnPositions [randPosition].transform.localScale.x / 2, 
						respawnPositions [randPosition].transform.position.x + respawnPositions [randPosition].transform.localScale.x / 2);
					rand_z = Random.Range (respawnPositions [randPosition].transform.position.z - respawnPositions [randPosition].transform.localScale.z / 2, 
						respawnPositions [randPosition].transform.position.z + respawnPositions [randPosition].transform.localScale.z / 2);

					crate = Instantiate (BoxAir, new Vector3 (rand_x, 0, rand_z), transform.rotation);
					crate.GetComponent<BoxAir> ().SetItem (Random.Range (4, Items.Length));
				}
			}
		}
	}

	public void CreatePlayer () 
	{
		GameObject[] respawnPositions = GameObject.FindGameObjectsWithTag ("Respawn");
		int randPosition = Random.Range (0, respawnPositions.Length);

		if (respawnPositions.Length != 0) {
			GameObject.Find ("s_createPlayer").GetComponent<AudioSource> ().Play ();
			GameObject bot = Instantiate (Skins [Random.Range (0, Skins.Length)], 
				                    respawnPositions [randPosition].transform.position - new Vector3 (0, 0.2f, 0),
				                    transform.rotation);
			bot.GetComponent<Controll> ().Bot = true;
			totalPlayers++;
			// Untagging matters because Destroy waits until the end of the frame. Without it, a
			// Respawn search later in the same frame would still find this point.
			respawnPositions [randPosition].tag = "Untagged";
			Destroy (respawnPositions[randPosition]);

			// Recounted from the Player tag, so the human and every bot are included.
			countPlayers = GameObject.FindGameObjectsWithTag ("Player").Length;
			t_countPlayers.GetComponent<Text> ().text = countPlayers + "/" + countPlayersMax;
		}
	}
	/// <summary>
	/// Set by FinishGameOnce on the third finished match. When it is set, leaving the results opens
	/// the rating window instead of the menu.
	/// </summary>
	bool showRate;
	public void ButtonNoThx () 
	{

		if (!showRate) {
			if (GameObject.Find("ADS")) {
				GameObject.Find("ADS").SendMessage("ShowInterstitial", "finished_game");
			}
			Application.LoadLevel ("MainMenu");
		} else {
			GameObject.Find ("RateUsWindow").transform.localPosition = Vector3.zero;
			Destroy (GameObject.Find ("GameFinished"));
		}
		ADManager._instance.showInsert ();
	}

	public void Restart ()
	{
		// Reloads the current scene by build index, so Awake and Start rebuild the match from
		// scratch.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void ReceiveClaim () 
	{
		// The multiplier follows NotReward: below 3 it doubles goldEarn, at exactly 3 it
		// quadruples it, and above 3 it pays six times. This comes on top of the gold already paid
		// in FinishGameOnce. With goldEarn 225 and NotReward 3, that adds 900.
		if (PlayerPrefs.GetInt ("NotReward") < 3) {
			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + goldEarn * 2);
		}
		if (PlayerPrefs.GetInt ("NotReward") == 3) {
			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + goldEarn * 4);
		}
		if (PlayerPrefs.GetInt ("NotReward") > 3) {
			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + goldEarn * 6);
		}

		if (!showRate) {
			Application.LoadLevel ("MainMenu");
		} else {
			GameObject.Find ("RateUsWindow").transform.localPosition = Vector3.zero;
			Destroy (GameObject.Find ("GameFinished"));
		}
	}

	public void ButtonClaim3 () 
	{
		if (GameObject.Find("ADS")) {
			// Only sends a request to the ADS object when one exists; no gold is given here.
			GameObject.Find("ADS").SendMessage("ShowRewarded", "claim_x3");
		}
	}

	public void ButtonRateIt () 
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
		// Later increments never bring 99999 back down to 3, so the rating window does not return.
		PlayerPrefs.SetInt ("RatePlayedGame", 99999);

		Destroy (GameObject.Find ("RateUsWindow"));
		Application.LoadLevel ("MainMenu");
	}

	public void ButtonNoRate () 
	{
		// Declining and closing the rating window behave alike: both remove it, request an
		// interstitial if ADS exists and go to the menu.
		Destroy (GameObject.Find ("RateUsWindow"));
		if (GameObject.Find ("ADS")) {
			GameObject.Find ("ADS").SendMessage ("ShowInterstitial", "finished_game");
		}
		Application.LoadLevel ("MainMenu");
	}

	public void ButtonCloseRate () 
	{
		Destroy (GameObject.Find ("RateUsWindow"));
		if (GameObject.Find ("ADS")) {
			GameObject.Find ("ADS").SendMessage ("ShowInterstitial", "finished_game");
		}
		Application.LoadLevel ("MainMenu");
	}

}
