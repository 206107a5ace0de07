using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

	/// <summary>The web proxy of every test, so that none reaches outside: a listener on this machine that answers only while online is set, after answerDelay ms.</summary>
	static readonly TcpListener proxy = new TcpListener (IPAddress.Loopback, 0);
	protected static volatile bool online;
	protected static volatile int answerDelay;

	static GameTest ()
	{
		proxy.Start ();
		Environment.SetEnvironmentVariable ("http_proxy", "http://localhost:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
		new Thread (() => {
			while (true) {
				TcpClient accepted = proxy.AcceptTcpClient ();
				// Each on its own thread, so that a slow answer holds up no other poll.
				new Thread (() => {
					using (TcpClient client = accepted) {
						if (!online) return;
						NetworkStream stream = client.GetStream ();
						stream.ReadAtLeast (new byte [4096], 1, false);
						Thread.Sleep (answerDelay);
						byte[] reply = System.Text.Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: 43\r\nConnection: close\r\n\r\n<html itemtype=\"http://schema.org/WebPage\">");
						stream.Write (reply, 0, reply.Length);
					}
				}) { IsBackground = true }.Start ();
			}
		}) { IsBackground = true }.Start ();
	}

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
	protected static int Locks (string screen)
	{
		return Obj (screen).transform.Cast<Transform> ().Count (b => b.Cast<Transform> ().Any (t => t.name == "lock"));
	}

	protected static Controll Player { get { return Manager.PlayerCharacter.GetComponent<Controll> (); } }
}
