// Stand-in for the payment SDK (PayManager): every payment is refused (onFail, where given),
// unless a test's own call set pays.
using System;
using UnityEngine;

public class PayManager
{
	public static PayManager _instance = new PayManager ();

	/// <summary>Whether payments go through; set only by a test.</summary>
	public static bool pays;

	public void pay (int id, int count, string name, Action onPaid, Action onFail)
	{
		Debug.Log ("PayManager: pay " + id + " x" + count + " (" + name + "): " + (pays ? "paid" : "unpaid"));
		if (pays) onPaid ();
		else if (onFail != null) onFail ();
	}
}
