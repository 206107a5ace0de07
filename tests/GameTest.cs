using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts the engine anew with empty PlayerPrefs and drives it through the start's commands.</summary>
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter log = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected GameTest ()
	{
		Engine.Reset ();
		Scenes.Register ();
		IAP.InAppManager.m_StoreController = null;
		UnityPurchasing.pays = PayManager.pays = false;
		Console.SetOut (log);
	}

	public void Dispose ()
	{
		Console.SetOut (console);
		Assert.True (Engine.errors == 0, log.ToString ());
	}

	protected static void Run (params string[] commands)
	{
		foreach (string c in commands) Host.Do (c);
	}

	protected static GameObject Obj (string path) { return Engine.Find (path, false); }
	protected static string Text (string path) { return Obj (path).GetComponent<Text> ().text; }
	protected static int Pref (string key) { return PlayerPrefs.GetInt (key); }
	protected static string Scene { get { return Engine.scenes [Engine.sceneIndex].name; } }
	protected static GameManager Manager { get { return Obj ("GameManager").GetComponent<GameManager> (); } }
	protected static Controll Player { get { return Manager.PlayerCharacter.GetComponent<Controll> (); } }
}
