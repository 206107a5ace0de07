// Stand-in for the ad SDK (ADManager): no ad is shown, each call writes a line, and a rewarded
// video plays to its end at once, so its reward is paid; the game centre calls back at once.
using System;
using UnityEngine;

public class ADManager
{
	public static ADManager _instance = new ADManager ();

	public void showInsert () { Debug.Log ("ADManager: interstitial shown"); }
	public void showBanner () { Debug.Log ("ADManager: banner shown"); }
	public void hideBanner () { Debug.Log ("ADManager: banner hidden"); }

	public void showVideo (Action onReward, Action onFail = null)
	{
		Debug.Log ("ADManager: rewarded video played");
		onReward ();
	}

	public void more () { Debug.Log ("ADManager: more games"); }
	public void yizc () { Debug.Log ("ADManager: privacy policy"); }
	public void exitGame () { Debug.Log ("ADManager: exit game"); }
	public void enterVivoGameCenter (Action callback)
	{
		Debug.Log ("ADManager: game center");
		callback ();
	}
}
