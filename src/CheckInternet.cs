using UnityEngine;
using System.IO;
using System.Threading;
using System.Net;  // иначе не работает HttpStatusCode


/// <summary>
/// Polls connectivity every 50 seconds; the first poll runs on the first frame.
/// </summary>
public class CheckInternet : MonoBehaviour {

	private float timer;

	public bool InternetStatus;
	
	public string GetHtmlFromUri(string resource)
	{
			string html = string.Empty;
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
			try
			{
				using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
				{
					// Only 200 to 298 count as success; redirects or errors give an empty result.
					if((int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200)
					{
						using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
						{
							// Reads at most 80 chars; unread slots stay as null chars, so a
							// success is never empty.
							char[] cs = new char[80];  // Зона помещения ответа
							reader.Read(cs, 0, cs.Length);
							foreach(char ch in cs)
							{
								html += ch.ToString();
							}            
						}
					}
				}
			} catch
			{
				return "";
			}
			return html;              
	}




	void Start () 
	{
		
	}


	
	void Update () {
		timer -= Time.deltaTime;
		if(timer < 0)
		{
			timer = 50;
			// The request runs on a thread of its own, so a slow network doesn't hold up the game.
			new Thread (delegate () {
				string html = GetHtmlFromUri("http://google.com");  // GetHtmlFromUri от http://google.com и получить возможный ответ
				if(html == "")
				{
					InternetStatus = false;
				}
				else
				{
					// A reply without the marker is another page (a captive portal, say): offline.
					if(!html.Contains("schema.org/WebPage"))  // Содержит ли ответ специального знака
					{
						InternetStatus = false;
					}
					else
					{
						InternetStatus = true;
					}
				}
			}) { IsBackground = true }.Start ();

		}
	}
}
