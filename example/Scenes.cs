// The scenes of the game, built in code in their plainest form: the objects that the scripts look
// up, with their components and field values. Art is a blank placeholder; sounds are AudioSources.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>The scenes in build order.</summary>
	public static void Register ()
	{
		Engine.scenes.Clear ();
		Engine.scenes.Add (("MainMenu", MainMenu));
		Engine.scenes.Add (("tutorial", Tutorial));
		for (int i = 1; i <= 4; i++) Engine.scenes.Add (("" + i, Stage));
		Engine.scenes.Add (("Demo", DemoScene));
	}

	static GameObject Obj (string name, GameObject parent = null, float x = 0, float z = 0)
	{
		var go = new GameObject (name);
		if (parent) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, 0, z);
		return go;
	}

	static T Add<T> (string name, GameObject parent = null) where T : Component, new() { return Obj (name, parent).AddComponent<T> (); }

	static Text Label (string name, GameObject parent = null, string text = "")
	{
		Text t = Add<Text> (name, parent);
		t.text = text;
		return t;
	}

	static Collider Circle (GameObject go, float radius, bool trigger)
	{
		Collider c = go.AddComponent<Collider> ();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static GameObject Prefab (string name) { return Engine.Prefab (Obj (name)); }

	static Camera MainCamera ()
	{
		Camera cam = Add<Camera> ("Main Camera");
		cam.tag = "MainCamera";
		cam.orthographicSize = 10;
		cam.transform.position = new Vector3 (0, 30, -15);
		return cam;
	}

	/// <summary>A hero: the skins' prefabs and the tutorial's two heroes.</summary>
	static GameObject Hero (string name, bool named)
	{
		GameObject hero = Obj (name);
		hero.tag = "Player";
		hero.AddComponent<Rigidbody> ();
		Circle (hero, 0.5f, false);
		Obj ("downCircle", hero);
		Obj ("wayCircle", hero);
		Add<RefreshSlash> ("fill", Obj ("RefreshSlash", hero));
		Add<RefreshKiller> ("fill", Obj ("RefreshKiller", hero));
		Obj ("deadAnim", hero).SetActive (false);
		if (named) {
			GameObject nick = Obj ("nick", Add<NameMoveToHero> ("playerName", hero).gameObject);
			nick.AddComponent<TextMesh> ();
			nick.AddComponent<MeshRenderer> ();
			nick.AddComponent<OnTextLayer> ();
		}
		GameObject weapon = Obj ("weapon", Obj ("hand", Obj ("arm", Obj ("body", hero))));
		weapon.AddComponent<OnOtherWeapon> ();
		Circle (weapon, 1.5f, true).enabled = false;
		Controll c = hero.AddComponent<Controll> ();
		c.enabled = false;
		c.speed = 5;
		c.attackDelay = 1;
		c.iAttackMax = 20;
		c.Icon = new Sprite ();
		c.weapon = weapon;
		return hero;
	}

	static GameObject Crate (string name)
	{
		GameObject box = Obj (name);
		box.tag = "Box";
		box.AddComponent<BoxAir> ();
		Circle (box, 1, true);
		return box;
	}

	static GameManager Manager (bool inMenu)
	{
		GameManager gm = Add<GameManager> ("GameManager");
		gm.inMenu = inMenu;
		gm.playerSpeed = 6;
		gm.Skins = Enumerable.Range (0, 6).Select (i => Engine.Prefab (Hero ("Hero" + i, true))).ToArray ();
		gm.Hats = Enumerable.Range (0, 5).Select (i => Prefab ("Hat" + i)).ToArray ();
		foreach (GameObject hat in gm.Hats) hat.AddComponent<OnHatIcon> ().icon = new Sprite ();
		gm.BoxAir = Engine.Prefab (Crate ("BoxAir"));
		gm.Items = new[] { "sword", "axe", "hammer", "spear", "boots", "wings", "potion" }.Select (Prefab).ToArray ();
		gm.WeaponSkins = gm.Items.Take (4).Select (i => Prefab (i.name + "InHand")).ToArray ();
		gm.Effects = new GameObject [0];
		return gm;
	}

	/// <summary>A shop's grid element: a button with its icon and its lock.</summary>
	static GameObject GridElement (bool skin)
	{
		GameObject element = Prefab ("gridElement");
		element.AddComponent<Button> ();
		Add<Image> ("skin_ico", element);
		LockSkin lk = Add<LockSkin> ("lock", element);
		lk.skin = skin;
		lk.hat = !skin;
		return element;
	}

	static void MainMenu ()
	{
		MainCamera ();
		Manager (true).gameObject.AddComponent<firstStartSettings> ();
		Obj ("IAPManager").AddComponent<IAP.InAppManager> ();
		Obj ("AdsManager").AddComponent<ads_go> ();
		Obj ("Internet").AddComponent<CheckInternet> ();
		Menu menu = Add<Menu> ("MenuManager");
		menu.Levels = Enumerable.Range (0, 4).Select (i => new Sprite ()).ToArray ();
		menu.LevelHeader = new[] { "THE GREEN FIELD", "THE DESERT", "THE ICE LAKE", "THE VOLCANO" };
		menu.tip = Obj ("tip");
		menu.tip.SetActive (false);
		foreach (string s in new[] { "s_click", "s_rewardWindow" }) Add<AudioSource> (s);
		Add<InputField> ("InputField");
		foreach (string t in new[] { "t_gold", "t_priceSkins", "t_priceHats", "t_stage", "t_description" }) Label (t);
		Add<SpriteRenderer> ("level_bg");
		Add<SpriteRenderer> ("level_lock");
		Obj ("Loading", null, 9999).AddComponent<Rotate> ().RotVector3 = new Vector3 (0, 0, -180);

		GameObject main = Obj ("mainScreen");
		Obj ("b_Play", main, 9999).AddComponent<ButtonZfix> ();
		Obj ("b_left", main).AddComponent<ButtonLeftRightAnimation> ().invers = 1;
		Obj ("b_noads", main);
		translateLanguages play = Label ("t_play", main, "PLAY").gameObject.AddComponent<translateLanguages> ();
		play.canvass = true;
		play.rus = "В БОЙ*ИГРАТЬ\\nСЕЙЧАС";
		play.Oman = play.France = play.Vietnam = play.Brazil = "";
		foreach (string b in new[] { "b_reward200", "b_rewardSpeed", "b_rewardKiller" }) Obj (b, main).AddComponent<OnRewardButtons> ();
		Obj ("b_newSkin", main).AddComponent<ButtonClickEffect> ();

		rewardedWindow window = Add<rewardedWindow> ("rewardWindow2");
		window.transform.localPosition = Vector3.up * 9999;
		window.b_nothx = Obj ("b_nothx", window.gameObject);

		skinFiller skins = Add<skinFiller> ("skinScreen");
		skins.gridX = 3;
		skins.gridElement = GridElement (true);
		hatFiller hats = Add<hatFiller> ("hatScreen");
		hats.gridX = 3;
		hats.gridElement = GridElement (false);
		foreach (string b in new[] { "b_buySkins", "b_unlockSkin" }) Obj (b, skins.gameObject);
		foreach (string b in new[] { "b_buyHats", "b_unlockHat" }) Obj (b, hats.gameObject);
		skins.transform.localPosition = hats.transform.localPosition = new Vector3 (9999, 0, 0);
		Add<SkinPlace> ("SkinPlace");
	}

	/// <summary>What a match scene holds around the arena: camera, minimap, texts, sounds and the result screen.</summary>
	static GameManager StageUI ()
	{
		MainCamera ().gameObject.AddComponent<CameraMovement> ().speed = 3;
		miniMap map = Add<miniMap> ("miniMap");
		map.imposter = Prefab ("imposter");
		map.itm = Prefab ("itm");
		map.imposter.AddComponent<miniMapPic> ();
		map.itm.AddComponent<miniMapPic> ();
		foreach (string s in new[] { "s_timer", "s_startPlaying", "s_createPlayer", "s_victory" }) Add<AudioSource> (s);
		foreach (string t in new[] { "t_countPlayers", "t_levelL", "t_levelR" }) Label (t);
		Obj ("waitPlayers");
		Label ("t_textStarting", Obj ("gameStarting"));
		Obj ("b_nothx");
		Obj ("tutorialMove");
		for (int i = 1; i <= 9; i++) Obj ("c" + i);

		GameObject end = Obj ("GameFinished");
		foreach (string t in new[] { "t_endStatus", "t_goldEarn", "t_killsMax", "t_killsRow" }) Label (t, end);
		Label ("text_claim", end, "CLAIM x2");
		for (int i = 1; i <= 12; i++) {
			GameObject row = Add<placePlaneMenu> ("place" + i, end).gameObject;
			row.AddComponent<Image> ();
			foreach (string t in new[] { "t_num", "t_playerName", "t_playerKills" }) Label (t, row);
		}
		Obj ("RateUsWindow").transform.localPosition = Vector3.up * 9999;

		Label ("t_info", null, "KILL THEM ALL").gameObject.AddComponent<ScaleZfromZeroUI> ();
		Obj ("infoPanel").AddComponent<textInfo> ();
		Obj ("arrowDown").AddComponent<TranslateDown> ();
		Add<MeshRenderer> ("floorMarks").gameObject.AddComponent<removeRender> ();
		return Manager (false);
	}

	/// <summary>Stages 1 to 4: six respawn points around an item area.</summary>
	static void Stage ()
	{
		StageUI ();
		for (int i = 0; i < 6; i++) {
			Respawn point = Add<Respawn> ("respawn" + i);
			point.tag = "Respawn";
			point.transform.position = new Vector3 (9 * (float)Math.Cos (i * Math.PI / 3), 0, 9 * (float)Math.Sin (i * Math.PI / 3));
		}
		GameObject area = Obj ("itemArea");
		area.tag = "ItemRespawn";
		area.transform.localScale = new Vector3 (6, 1, 6);
	}

	static void Tutorial ()
	{
		StageUI ();
		GameObject player = Hero ("Player", false);
		Camera.main.GetComponent<CameraMovement> ().hero = player;
		GameObject enemy = Hero ("Enemy", false);
		enemy.tag = "Enemy";
		enemy.transform.position = new Vector3 (0, 0, 12);
		Controll bot = enemy.GetComponent<Controll> ();
		bot.enabled = bot.startPlay = bot.Bot = true;
		bot.speed = 0;
		Crate ("Box_air").transform.position = new Vector3 (0, 0, 6);
		foreach (string o in new[] { "arrowWeapon", "tutor1", "tutor2", "tutor3" }) Obj (o);
	}

	static void DemoScene ()
	{
		Demo demo = Add<Demo> ("Demo");
		demo.goodnum = Label ("goodnum");
		demo.menu = Obj ("menu");
	}
}
