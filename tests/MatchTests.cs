/*
 * Match tests load stage 1 or the tutorial and then let game time pass. Some steer the hero by
 * holding the pointer at screen points, and some call Controll.CollisionDo or GameManager.NewItem
 * directly. They check kills, weapon crates, spawns, the end screen and the saved prefs. Several
 * first wait 7.2 s, after which the heroes are in play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests : GameTest
{
	[Fact]
	public void IdleMatchEndsOnTheResultScreenAndSavesGoldAndLevel ()
	{
		Run ("load MainMenu", "load 1", "wait 60");
		Assert.True (Manager.gameFinished);
		Assert.Contains (Text ("t_endStatus"), new[] { "你赢啦！", "你输了！" });
		// The player's row is the only one of the twelve place rows whose Image color has red 0,
		// and its name must be the saved Nickname.
		GameObject row = Enumerable.Range (1, 12).Select (i => Obj ("place" + i)).Single (r => r.GetComponent<Image> ().color.r == 0);
		Assert.Equal (PlayerPrefs.GetString ("Nickname"), row.transform.Cast<Transform> ().Single (t => t.name == "t_playerName").GetComponent<Text> ().text);
		// Gold starts at 300 on empty prefs, so the saved gold is 300 plus this match's goldEarn.
		Assert.Equal (300 + Manager.goldEarn, Pref ("Gold"));
		Assert.Equal ("" + Manager.goldEarn, Text ("t_goldEarn"));
		Assert.Equal (2, Pref ("Level"));
	}

	[Fact]
	public void PlayerWithTheOwedWeaponHeldTowardTheBotsWins ()
	{
		// One weapon is owed, and every Respawn point after the first two is untagged after the
		// first frame, so fewer heroes spawn.
		PlayerPrefs.SetInt ("WeaponStart", 1);
		Application.LoadLevel ("1");
		Engine.Frame ();
		foreach (GameObject point in GameObject.FindGameObjectsWithTag ("Respawn").Skip (2)) point.tag = "Untagged";
		Run ("wait 7.2");
		Controll player = Player;
		Assert.True (player.iAttack > player.iAttackMax);
		// Each step holds for 0.2 s at the screen centre (640, 360), offset 20 pixels per unit
		// toward a remaining bot. A bot 2 units to the right gives a hold at 680, 360. It runs for
		// at most 60 steps or until the match ends.
		for (int i = 0; i < 60 && !Manager.gameFinished; i++) {
			GameObject bot = GameObject.FindGameObjectsWithTag ("Player").FirstOrDefault (p => p != player.gameObject && p.GetComponent<Controll> ());
			Vector3 way = bot ? bot.transform.position - player.transform.position : Vector3.zero;
			Run (string.Format ("hold {0:0} {1:0} 0.2", 640 + way.x * 20, 360 + way.z * 20));
		}
		Assert.Equal ("你赢啦！", Text ("t_endStatus"));
		Assert.Equal ("1", Obj ("place1").transform.Cast<Transform> ().First ().GetComponent<Text> ().text);
		Assert.Equal (0, Pref ("WeaponStart"));
	}

	[Fact]
	public void NoBotSpawnsOnThePlayersPoint ()
	{
		Application.LoadLevel ("1");
		Engine.Frame ();
		// Only the player's point stays tagged; Awake's Destroy of it takes effect after the first frame.
		string spot = (Manager.PlayerCharacter.transform.position + new Vector3 (0, 0.2f, 0)).ToString ();
		// The player's point is found 0.2 above the hero's position, matched as rounded strings.
		foreach (GameObject point in GameObject.FindGameObjectsWithTag ("Respawn").Where (p => p.transform.position.ToString () != spot)) point.tag = "Untagged";
		Run ("wait 1");
		// Assert.Single fails if any bot spawned, because every hero carries the Player tag.
		Assert.Single (GameObject.FindGameObjectsWithTag ("Player"));
	}

	[Fact]
	public void UnarmedOrUnreadyHeroKillsNobodyAndNoHeroKillsItself ()
	{
		Run ("load 1", "wait 7.2");
		Controll[] heroes = GameObject.FindGameObjectsWithTag ("Player").Select (p => p.GetComponent<Controll> ()).ToArray ();
		Controll a = heroes [0], b = heroes [1];
		// A readied hit before iAttack is set, a hit on itself with iAttack 5, and an armed hit
		// with ad_temp 0 all leave killCount at 0. Only an armed and readied hit kills b, and it
		// sets ad_temp back to 0.
		a.ad_temp = a.attackDelay;
		a.CollisionDo (b.gameObject);
		a.iAttack = 5;
		a.CollisionDo (a.gameObject);
		a.ad_temp = 0;
		a.CollisionDo (b.gameObject);
		Assert.Equal (0, a.killCount);
		a.ad_temp = a.attackDelay;
		a.CollisionDo (b.gameObject);
		Assert.Equal (1, a.killCount);
		Assert.Equal (1, a.killCountRowMax);
		Assert.Equal (0, a.ad_temp);
		Run ("wait 0.1");
		// The destroyed Controll tests false, but the hero's GameObject remains with its Rigidbody
		// removed and deadAnim active, and the counter reads 5/6.
		Assert.False (b);
		Assert.Null (heroes [1].gameObject.GetComponent<Rigidbody> ());
		Assert.True (heroes [1].gameObject.transform.Cast<Transform> ().Single (t => t.name == "deadAnim").gameObject.active);
		Assert.Equal ("5/6", Text ("t_countPlayers"));
	}

	[Fact]
	public void NewItemDropsAWeaponCrateInTheAreaWithAnotherItemBesideIt ()
	{
		Run ("load 1");
		Manager.NewItem (2);
		BoxAir[] boxes = GameObject.FindGameObjectsWithTag ("Box").Select (b => b.GetComponent<BoxAir> ()).ToArray ();
		// NewItem(2) drops two crates within 3 units of the origin on x and z: the first with item
		// 2, the second with an item of 4 or more.
		Assert.Equal (2, boxes.Length);
		Assert.Equal (2, boxes [0].item);
		Assert.True (boxes [1].item >= 4);
		Assert.All (boxes, b => Assert.True (Mathf (b.transform.position.x) <= 3 && Mathf (b.transform.position.z) <= 3));
		Assert.Equal ("hammer(Clone)", boxes [0].transform.Cast<Transform> ().Single ().name);
	}

	[Fact]
	public void WeaponWhoseTimeRunsOutGoesBackToTheAreaInACrate ()
	{
		Run ("load 1", "wait 7.2");
		// The existing crates are destroyed, so that the only weapon crate afterwards is the one
		// that the expiring weapon drops.
		foreach (GameObject box in GameObject.FindGameObjectsWithTag ("Box")) Object.Destroy (box);
		Run ("wait 0.05");
		// A remaining iAttack of 0.01 runs out within one 0.05 s wait and ends at exactly 0.
		Player.iAttack = 0.01f;
		Run ("wait 0.05");
		Assert.Equal (0, Player.iAttack);
		BoxAir weapon = GameObject.FindGameObjectsWithTag ("Box").Select (b => b.GetComponent<BoxAir> ()).Single (b => b.item < 4);
		Assert.True (Mathf (weapon.transform.position.x) <= 3 && Mathf (weapon.transform.position.z) <= 3);
	}

	static float Mathf (float v) { return System.Math.Abs (v); }

	[Fact]
	public void HeroThatWalksOntoAWeaponCrateIsArmed ()
	{
		Run ("load 1", "wait 7.2");
		// The crate lies 3 units right of the hero. Holding at x 1000, right of the centre at 640,
		// walks the hero onto it.
		GameObject box = Object.Instantiate (Manager.BoxAir, Player.transform.position + new Vector3 (3, 0, 0), Quaternion.identity);
		box.GetComponent<BoxAir> ().SetItem (1);
		Run ("wait 0.05");
		Assert.Contains (Obj ("miniMap").transform.Cast<Transform> (), p => p.GetComponent<miniMapPic> ().target == box);
		Run ("hold 1000 360 0.5");
		Assert.False (box);
		// Every minimap marker must still have a live target, so the crate's marker went with the
		// crate.
		Assert.All (Obj ("miniMap").transform.Cast<Transform> (), p => Assert.True (p.GetComponent<miniMapPic> ().target));
		Assert.True (Player.iAttack > 19);
		Assert.Equal ("axeInHand(Clone)", Player.weapon.transform.Cast<Transform> ().Single ().name);
	}

	[Fact]
	public void TutorialPlayedFromItsStartGoesBackToTheMenu ()
	{
		Run ("load tutorial", "click 640 360", "wait 2");
		// After the first click and 2 s, tutorStage is -1. Holding low on the screen at y 700
		// raises it to 3 and then to 5, and 3 s later the menu scene is back.
		Assert.Equal (-1, Manager.tutorStage);
		Run ("hold 640 700 1");
		Assert.Equal (3, Manager.tutorStage);
		Run ("hold 640 700 1.5");
		Assert.Equal (5, Manager.tutorStage);
		Run ("wait 3");
		Assert.Equal ("MainMenu", Scene);
	}
}
