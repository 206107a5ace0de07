/*
 * Tests of the helper scripts that run beside the game: the internet check against the test proxy,
 * the camera, minimap, name labels and cooldown bars in a match, the menu text per system
 * language, and the button and info-panel animations. Each test drives the engine with Run
 * commands and then reads component fields, transforms and PlayerPrefs. The proxy switches online
 * and answerDelay are static and shared, so the internet test puts both back to their defaults
 * before it ends.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine.UI;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{
	[Fact]
	public void CheckInternetIsOnlineWhenTheProxyAnswersAndOfflineWhenItDoesNot ()
	{
		online = true;
		// The proxy waits 3 s before replying, so a 1 s wait that finishes within 2.5 s of real
		// time shows that the check does not hold up the frames.
		answerDelay = 3000;
		Stopwatch watch = Stopwatch.StartNew ();
		Run ("load MainMenu", "wait 1");
		Assert.True (watch.ElapsedMilliseconds < 2500, "the poll held up the game");
		CheckInternet check = Obj ("Internet").GetComponent<CheckInternet> ();
		// SpinUntil gives the delayed reply up to 10 s to turn InternetStatus true.
		Assert.True (SpinWait.SpinUntil (() => check.InternetStatus, 10000));
		answerDelay = 0;
		online = false;
		// The 51 s of game time give the game room to check again while the proxy stays silent.
		Run ("wait 51");
		Assert.True (SpinWait.SpinUntil (() => !check.InternetStatus, 10000));
	}

	[Fact]
	public void CameraMinimapNameLabelsAndBarsFollowTheMatch ()
	{
		PlayerPrefs.SetString ("Nickname", "Me");
		Run ("load 1", "wait 0.6");
		GameObject hero = Manager.PlayerCharacter;
		Assert.Equal ("Me", hero.name);
		Assert.Equal ("Me", Child (Child (hero, "playerName"), "nick").GetComponent<TextMesh> ().text);
		Assert.Equal (600, Child (Child (hero, "playerName"), "nick").GetComponent<MeshRenderer> ().sortingOrder);
		Run ("wait 6.7");
		// The camera sits 30 above and 15 behind the hero; comparing the ToString text compares
		// both to two decimals.
		Assert.Equal ((hero.transform.position + new Vector3 (0, 30, -15)).ToString (), Camera.main.transform.position.ToString ());
		Assert.Equal (6, Obj ("miniMap").transform.Cast<Transform> ().Count (p => p.GetComponent<miniMapPic> ().Impostor));
		Assert.Equal (2, Obj ("miniMap").transform.Cast<Transform> ().Count (p => !p.GetComponent<miniMapPic> ().Impostor));

		Controll player = Player, bot = GameObject.FindGameObjectsWithTag ("Player").Select (p => p.GetComponent<Controll> ()).First (c => c.Bot);
		// Both cooldowns are set halfway. With precision 2 the slash fill must match ad_temp, and
		// the killer fill must read 0.51 after 0.05 s.
		player.ad_temp = 0.5f;
		player.iAttack = player.iAttackMax / 2;
		Run ("wait 0.05");
		Assert.Equal (player.ad_temp, Child (Child (hero, "RefreshSlash"), "fill").transform.localScale.x, 2);
		Assert.Equal (0.51f, Child (Child (hero, "RefreshKiller"), "fill").transform.localScale.x, 2);
		Assert.Equal (hero.transform.position.ToString (), Child (hero, "RefreshKiller").transform.position.ToString ());
		// A readied attack on a bot drops the count of Impostor markers from 6 to 5 after the next
		// frame.
		player.ad_temp = player.attackDelay;
		player.CollisionDo (bot.gameObject);
		Run ("wait 0.1");
		Assert.Equal (5, Obj ("miniMap").transform.Cast<Transform> ().Count (p => p.GetComponent<miniMapPic> ().Impostor));

		foreach (GameObject rival in GameObject.FindGameObjectsWithTag ("Player").Where (p => p != hero && p.GetComponent<Controll> ())) {
			player.ad_temp = player.attackDelay;
			player.CollisionDo (rival);
		}
		Run ("wait 4");
		Assert.Equal (19, Camera.main.orthographicSize);
		// Cloning the first skin a hundred times checks that every clone gets a non-empty name.
		for (int i = 0; i < 100; i++) Assert.NotEqual ("", UnityEngine.Object.Instantiate (Manager.Skins [0], Vector3.zero, Quaternion.identity).name);
	}

	/// <summary>
	/// Single throws unless exactly one direct child has the name, so a missing or duplicated child
	/// fails the test.
	/// </summary>
	static GameObject Child (GameObject parent, string name)
	{
		return parent.transform.Cast<Transform> ().Single (t => t.name == name).gameObject;
	}

	[Fact]
	public void RussianSystemShowsTheRussianTextOnSeparateLinesAndFrenchKeepsPlay ()
	{
		// LANG is restored before the asserts, so a failed assert cannot leave a language set for
		// the tests that follow.
		string lang = Environment.GetEnvironmentVariable ("LANG");
		Environment.SetEnvironmentVariable ("LANG", "ru_RU.UTF-8");
		Run ("load MainMenu");
		string russian = Text ("mainScreen/t_play");
		Environment.SetEnvironmentVariable ("LANG", "fr_FR.UTF-8");
		Run ("load MainMenu");
		Environment.SetEnvironmentVariable ("LANG", lang);
		Assert.Equal ("В БОЙ\nИГРАТЬ\nСЕЙЧАС", russian);
		Assert.Equal ("PLAY", Text ("mainScreen/t_play"));
	}

	[Fact]
	public void UiEffectsDoWhatTheirCodeSays ()
	{
		Run ("load MainMenu");
		// Right after the load both buttons are still scaled below 1. One second later the
		// new-skin button is at full size and its ButtonClickEffect is gone.
		Assert.True (Obj ("b_newSkin").transform.localScale.x < 1);
		Assert.True (Obj ("b_Play").transform.localScale.x < 1);
		Run ("wait 1");
		Assert.Equal (1, Obj ("b_newSkin").transform.localScale.x);
		Assert.Null (Obj ("b_newSkin").GetComponent<ButtonClickEffect> ());
		Assert.Equal (-186, Obj ("Loading").transform.localEulerAngles.z, 0);

		Run ("load 1", "wait 0.5");
		Assert.False (Obj ("floorMarks").GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (0.2f, Obj ("infoPanel").transform.localScale.y);
		Run ("wait 2");
		// By 4.5 s the info text is empty, textInfo is removed, the panel's y scale is 0 and
		// arrowDown is inactive.
		Assert.True (Obj ("arrowDown").transform.position.y < 0);
		Run ("wait 2.5");
		Assert.Equal ("", Text ("t_info"));
		Assert.Null (Obj ("infoPanel").GetComponent<textInfo> ());
		Assert.Equal (0, Obj ("infoPanel").transform.localScale.y);
		Assert.False (Obj ("arrowDown").active);
	}
}
