/*
 * Store and ad tests: the menu's gold, speed and weapon rewards, the doubled gold claim, purchases
 * through the stubbed store in both its refusing and paying states, interstitials after no-ads,
 * and the Demo scene's gold video. Payment stays off unless a test sets UnityPurchasing.pays
 * itself.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreAndAdsTests : GameTest
{
	[Fact]
	public void MenuRewardsPayGoldAndOweSpeedAndAWeaponForTheNextMatch ()
	{
		Run ("load MainMenu", "tap MenuManager ButtonReward200");
		Assert.Equal ("500", Text ("t_gold"));
		Assert.Equal (500, Pref ("Gold"));
		Assert.Equal ("(0, 0, 0)", Obj ("b_reward200").transform.localPosition.ToString ());
		// The speed and killer rewards carry over to the next match: the hero starts above
		// iAttackMax, and SpeedUp is reset to 0.
		Run ("tap MenuManager ButtonRewardSpeed", "tap MenuManager ButtonRewardKiller", "load 1", "wait 7.2");
		Assert.True (Player.iAttack > Player.iAttackMax);
		Assert.Equal (0, Pref ("SpeedUp"));
		float x = Player.transform.position.x;
		Run ("hold 1000 360 0.5");
		// Holding right for 0.5 s moves the hero 6 × 1.5 × 0.5 = 4.5 units, checked to one
		// decimal.
		Assert.Equal (6 * 1.5f * 0.5f, Player.transform.position.x - x, 1);
	}

	[Fact]
	public void ClaimRewardPaysTwiceTheEarnedGoldAndGoesToTheMenu ()
	{
		Run ("load MainMenu", "load 1", "wait 60");
		int gold = Pref ("Gold"), earned = Manager.goldEarn;
		Run ("tap GameManager ButtonClaim3");
		Assert.Equal (gold + 2 * earned, Pref ("Gold"));
		Assert.Equal ("MainMenu", Scene);
		Run ("wait 0.1");
		// After the claim, exactly one object with ads_go exists in the loaded menu.
		Assert.Single (Engine.Scene (false), o => o.GetComponent<ads_go> ());
	}

	[Fact]
	public void StoreShowsPricesAndUnpaidPurchasesChangeNothing ()
	{
		Run ("load MainMenu", "tap MenuManager ButtonBuySkins", "tap MenuManager ButtonBuyHats", "tap MenuManager ButtonNoADSbuy");
		Assert.Equal ("$2.99", Text ("t_priceSkins"));
		Assert.Equal ("$2.99", Text ("t_priceHats"));
		// All three refused purchases log OnPurchaseFailed and leave every pref at 0.
		Assert.Equal (3, Regex.Matches (log.ToString (), "OnPurchaseFailed").Count);
		Assert.Equal (0, Pref ("Skin1") + Pref ("Hat1") + Pref ("noads"));
		Assert.True (Obj ("b_noads"));
		Run ("load Demo", "tap Demo pay 1");
		Assert.Equal (0, Pref ("gooditme"));
		Assert.Equal ("300", Text ("goodnum"));
	}

	[Fact]
	public void PaidPurchasesUnlockAllSkinsAndStopTheInterstitials ()
	{
		// With payment on, buying skins unlocks all six and no-ads sets noads to 1, after which
		// interstitials log nothing.
		UnityPurchasing.pays = true;
		Run ("load MainMenu", "tap ADS ShowInterstitial menu");
		Assert.Contains ("interstitial", log.ToString ());
		Run ("tap MenuManager ButtonBuySkins", "tap MenuManager ButtonNoADSbuy", "wait 0.1");
		Assert.All (Enumerable.Range (0, 6), i => Assert.Equal (1, Pref ("Skin" + i)));
		Assert.Equal (0, Locks ("skinScreen"));
		Assert.Equal (9999, Obj ("b_buySkins").transform.position.y);
		Assert.Equal (1, Pref ("noads"));
		Assert.False (Obj ("b_noads"));
		// The log is cleared, so the last check sees only the second ShowInterstitial call.
		log.GetStringBuilder ().Clear ();
		Run ("tap ADS ShowInterstitial finished_game");
		Assert.DoesNotContain ("interstitial", log.ToString ());
	}

	[Fact]
	public void DemoShowsGoldAddsItForAVideoAndHidesItsMenuForTwoSeconds ()
	{
		// Gold 50 shows as 50, and a video adds 200. The menu is inactive after 2 s and active
		// again after 4 s.
		PlayerPrefs.SetInt ("Gold", 50);
		Run ("load Demo");
		Assert.Equal ("50", Text ("goodnum"));
		Run ("tap Demo showVideo");
		Assert.Equal ("250", Text ("goodnum"));
		Run ("wait 2");
		Assert.False (Obj ("menu").active);
		Run ("wait 2");
		Assert.True (Obj ("menu").active);
	}
}
