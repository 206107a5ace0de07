/*
 * Main-menu tests: the first-start gold and nickname, saving the nickname, the stage browser, the
 * order of scenes that Play leads to, the skin and hat shops and the unlock videos. Each test taps
 * MenuManager or SkinPlace methods by name and then checks texts, screen positions, lock children
 * and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstStartShowsTheStartingGoldAndAGeneratedNickname ()
	{
		Run ("load MainMenu");
		Assert.Equal ("300", Text ("t_gold"));
		// The generated name is a fixed prefix followed by four digits, and it is already saved as
		// Nickname.
		Assert.Matches ("^玩家[0-9]{4}$", Obj ("InputField").GetComponent<InputField> ().text);
		Assert.Equal (PlayerPrefs.GetString ("Nickname"), Obj ("InputField").GetComponent<InputField> ().text);
	}

	[Fact]
	public void NicknameIsSavedAndABlankOneIsPutBack ()
	{
		Run ("load MainMenu", "set InputField Hero 7", "tap MenuManager ChangedNickname");
		Assert.Equal ("Hero 7", PlayerPrefs.GetString ("Nickname"));
		// A name of only spaces is refused: the field goes back to the saved name and the pref
		// stays.
		Obj ("InputField").GetComponent<InputField> ().text = "   ";
		Run ("tap MenuManager ChangedNickname");
		Assert.Equal ("Hero 7", Obj ("InputField").GetComponent<InputField> ().text);
		Assert.Equal ("Hero 7", PlayerPrefs.GetString ("Nickname"));
	}

	[Fact]
	public void StageBrowserWrapsAndLocksStagesAboveTheLevel ()
	{
		// Stepping back from stage 1 wraps to a locked stage, and stepping forward returns to
		// STAGE 1. With Level 25, moving 2 further reaches STAGE 3, THE ICE LAKE.
		Run ("load MainMenu", "tap MenuManager ChangeLevel -1");
		Assert.Equal ("LOCKED", Text ("t_stage"));
		Assert.True (Obj ("level_lock").GetComponent<SpriteRenderer> ().enabled);
		Run ("tap MenuManager ChangeLevel 1");
		Assert.Equal ("STAGE 1", Text ("t_stage"));
		PlayerPrefs.SetInt ("Level", 25);
		Run ("tap MenuManager ChangeLevel 2");
		Assert.Equal ("STAGE 3", Text ("t_stage"));
		Assert.Equal ("THE ICE LAKE", Text ("t_description"));
		Assert.Equal (Vector3.zero.ToString (), Obj ("b_Play").transform.localPosition.ToString ());
	}

	[Fact]
	public void PlayGoesToTheTutorialThenTheStagesInOrderThenTheRewardWindow ()
	{
		// On fresh prefs, Play leads first to the tutorial, then to stage 1, then to stage 2,
		// which leaves CurrentStage at 2.
		foreach (string scene in new[] { "tutorial", "1", "2" }) {
			Run ("load MainMenu", "tap MenuManager ButtonPlay", "wait 0.1");
			Assert.Equal (scene, Scene);
		}
		Assert.Equal (2, Pref ("CurrentStage"));
		// The fourth Play stays on the menu and brings rewardWindow2 to the origin. Its no-thanks
		// button shows after 1.5 s and leads to stage 3.
		Run ("load MainMenu", "tap MenuManager ButtonPlay");
		Assert.Equal ("MainMenu", Scene);
		Assert.Equal ("(0, 0, 0)", Obj ("rewardWindow2").transform.position.ToString ());
		Assert.False (Obj ("rewardWindow2/b_nothx").active);
		Run ("wait 1.5");
		Assert.True (Obj ("rewardWindow2/b_nothx").active);
		Run ("tap MenuManager ButtonNoThx", "wait 0.1");
		Assert.Equal ("3", Scene);
		Assert.Equal (3, Pref ("CurrentStage"));
	}

	[Fact]
	public void SkinShopUnlocksARandomSkinForGoldAndSelectsSkins ()
	{
		Run ("load MainMenu", "tap MenuManager ButtonSkin", "wait 0.1");
		Assert.Equal ("(0, 0, 0)", Obj ("skinScreen").transform.position.ToString ());
		// Six skin buttons, five of them locked. A skin costs all 600 gold, which unlocks one
		// random skin and leaves four locks.
		Assert.Equal (6, Obj ("skinScreen").transform.Cast<Transform> ().Count (t => t.GetComponent<Button> ()));
		Assert.Equal (5, Locks ("skinScreen"));
		Run ("tap MenuManager ButtonUnlockSkin");
		Assert.True (Obj ("tip").active);
		Run ("wait 1.4");
		Assert.False (Obj ("tip").active);
		// Without enough gold the tip shows and is hidden again within 1.4 s.
		PlayerPrefs.SetInt ("Gold", 600);
		Run ("tap MenuManager ButtonUnlockSkin", "wait 0.1");
		Assert.Equal (0, Pref ("Gold"));
		Assert.Equal (4, Locks ("skinScreen"));
		int skin = Pref ("CurSkin");
		Assert.Equal (1, Pref ("Skin" + skin));
		// The preview in SkinPlace must share its Icon reference with the prefab for CurSkin.
		Assert.Same (Manager.Skins [skin].GetComponent<Controll> ().Icon, Obj ("SkinPlace").transform.Cast<Transform> ().Single ().GetComponent<Controll> ().Icon);
		Run ("tap SkinPlace RefreshSkin skinScreen/0");
		Assert.Equal (0, Pref ("CurSkin"));
		Run ("tap MenuManager ButtonExit");
		Assert.Equal ("(0, 0, 0)", Obj ("mainScreen").transform.position.ToString ());
		// A closed screen is moved to x 9999 rather than deactivated.
		Assert.Equal (9999, Obj ("skinScreen").transform.position.x);
	}

	[Fact]
	public void HatShopUnlocksARandomHatForGoldAndTheHeroWearsTheChosenHat ()
	{
		Run ("load MainMenu", "tap MenuManager ButtonHat", "wait 0.1");
		Assert.Equal (4, Locks ("hatScreen"));
		Run ("tap MenuManager ButtonUnlockHat");
		Assert.True (Obj ("tip").active);
		// 1300 gold leaving 100 puts a hat at 1200.
		PlayerPrefs.SetInt ("Gold", 1300);
		Run ("tap MenuManager ButtonUnlockHat", "wait 0.1");
		Assert.Equal (100, Pref ("Gold"));
		Assert.Equal (3, Locks ("hatScreen"));
		int hat = Pref ("CurHat");
		Assert.Equal (1, Pref ("Hat" + hat));
		Assert.Contains (Obj ("SkinPlace").transform.Cast<Transform> ().Single ().Cast<Transform> (), t => t.name == "Hat" + hat + "(Clone)");
		// The first hat whose pref is still 0 is tapped. The log must call it locked, and CurHat
		// must stay the same.
		int locked = Enumerable.Range (0, 5).First (i => Pref ("Hat" + i) == 0);
		Run ("tap SkinPlace RefreshSkinHat hatScreen/" + locked);
		Assert.Contains ("hatScreen/" + locked + " is locked", log.ToString ());
		Assert.Equal (hat, Pref ("CurHat"));
	}

	[Fact]
	public void VideosUnlockAllSkinsAndAllHats ()
	{
		// The two videos unlock skins 0 to 5 and hats 0 to 4 and move both unlock buttons to y
		// 9999. Later unlock taps take no gold.
		Run ("load MainMenu", "tap MenuManager showVideo_skin", "tap MenuManager showVideo_hat", "wait 0.1");
		Assert.All (Enumerable.Range (0, 6), i => Assert.Equal (1, Pref ("Skin" + i)));
		Assert.All (Enumerable.Range (0, 5), i => Assert.Equal (1, Pref ("Hat" + i)));
		Assert.Equal (0, Locks ("skinScreen") + Locks ("hatScreen"));
		Assert.Equal (9999, Obj ("b_unlockSkin").transform.position.y);
		Assert.Equal (9999, Obj ("b_unlockHat").transform.position.y);
		PlayerPrefs.SetInt ("Gold", 1800);
		Run ("tap MenuManager ButtonUnlockSkin", "tap MenuManager ButtonUnlockHat");
		Assert.Equal (1800, Pref ("Gold"));
	}
}
