/*
 * Result-screen tests: the rating prompt after finished matches, and the stage screen's level
 * markers, claim text and restart.
 */
using UnityEngine;
using Xunit;

public class ResultScreenTests : GameTest
{
	[Fact]
	public void ThirdFinishedMatchAsksForARatingUntilItIsGiven ()
	{
		// The first two no-thanks taps return to the menu. The third stays in stage 1 and opens
		// RateUsWindow, and once ButtonRateIt stores 99999 the next match returns normally.
		for (int i = 0; i < 2; i++) {
			Run ("load MainMenu", "load 1", "wait 60", "tap GameManager ButtonNoThx");
			Assert.Equal ("MainMenu", Scene);
		}
		Run ("load 1", "wait 60", "tap GameManager ButtonNoThx");
		Assert.Equal ("1", Scene);
		Assert.Equal ("(0, 0, 0)", Obj ("RateUsWindow").transform.position.ToString ());
		Assert.False (Obj ("GameFinished"));
		Run ("tap GameManager ButtonRateIt");
		Assert.Equal (99999, Pref ("RatePlayedGame"));
		Assert.Equal ("MainMenu", Scene);
		Run ("load 1", "wait 60", "tap GameManager ButtonNoThx");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void StageScreenShowsTheLevelMarkersAndTheClaimTextAndRestarts ()
	{
		// Level 23 with NotReward 1 shows markers 3 and 4 and CLAIM x2, and the claim text changes
		// after the restart.
		PlayerPrefs.SetInt ("Level", 23);
		PlayerPrefs.SetInt ("NotReward", 1);
		Run ("load 2");
		Assert.False (Obj ("c3"));
		Assert.True (Obj ("c4"));
		Assert.Equal ("3", Text ("t_levelL"));
		Assert.Equal ("4", Text ("t_levelR"));
		Assert.Equal ("CLAIM x2", Text ("text_claim"));
		Run ("tap GameManager Restart", "wait 0.1");
		Assert.Equal ("2", Scene);
		Assert.Equal ("下一关", Text ("text_claim"));
		Run ("tap GameManager ButtonNoThx", "wait 0.1");
		Assert.Equal ("MainMenu", Scene);
	}
}
