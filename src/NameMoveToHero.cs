/*
 * Labels its parent hero with a name that follows it. On Awake it picks a generated name, shows it
 * on every child TextMesh and sets it as the hero's object name. Half a second later, it swaps in
 * the saved Nickname if the hero's Controll isn't a bot.
 */
using UnityEngine;

public class NameMoveToHero : MonoBehaviour {
	GameObject hero;
	float timer;

	void Awake () {
		hero = transform.parent.gameObject;
		NickGen ();
	}



	void Update () {
		if (hero) {
			transform.position = hero.transform.position;
			timer += Time.deltaTime;
			if(timer > 0.5f){
				SelfNick();
				// Setting the timer to -999 keeps the swap from repeating for about 1000 seconds.
				timer = -999;
			}
		}
	}



	private void NickGen(){
		string nick = "";
		string nicks = "玩家35165,玩家5466,玩家9873,玩家1264,玩家7897,玩家4564,玩家9863,玩家1216,玩家1233,玩家4632,玩家7536,玩家2678,玩家1414,玩家3326,玩家1366,玩家8422,玩家9613,玩家1499";

			// One draw in five builds a name from a number in 1131..98339; the rest pick from the
			// fixed list.
			int rnd = Random.Range(0,5);
			string[] psevdos = nicks.Split(',');
			if(rnd == 0){
				int nbr = Random.Range (1131, 98340);
				nick = "玩家" + nbr;
			}else{
				nick = psevdos[Random.Range(0,psevdos.Length)];
			}

		foreach (Transform child in transform) {
			child.GetComponent<TextMesh>().text = nick;
		}

		hero.name = nick;
	}




	private void SelfNick(){
				string nick = "";
				if (!hero.GetComponent<Controll> ().Bot) {
						nick = PlayerPrefs.GetString ("Nickname");
						foreach (Transform child in transform) {
								child.GetComponent<TextMesh> ().text = nick;
						}
						hero.name = nick;
				}
	}
}
