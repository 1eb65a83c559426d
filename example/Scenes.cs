/*
 * Builds each scene in code, as the editor would have saved it: the objects the scripts read and
 * their inspector values. Art and sound are blank placeholders: clips have only names, images only
 * colours.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// The five face colours in order, and face i takes palette[i]. The largest board has five
	/// faces (3 + 29 / 10 = 5 at Level30), so it never runs past the end.
	/// </summary>
	static readonly Color[] palette = {
		new Color (1, 0, 0), new Color (0, 0.6f, 0), new Color (0, 0, 1), new Color (1, 0.9f, 0), new Color (0.6f, 0, 0.8f)
	};

	/// <summary>
	/// Called by Engine.Frame after it has destroyed the old scene's root objects. A name it does
	/// not know prints a line and builds nothing, which leaves only the objects kept with
	/// DontDestroyOnLoad.
	/// </summary>
	public static void Build (string name)
	{
		int level;
		if (name == "MainMenu") {
			MainMenu ();
		} else if (name == "Endless") {
			Level (0);
		} else if (name.StartsWith ("Level") && int.TryParse (name.Substring (5), out level) && level >= 1 && level <= 30) {
			Level (level);
		} else {
			System.Console.WriteLine ("No scene named " + name);
		}
	}

	/// <summary>
	/// A null parent makes a root object, and only root objects are destroyed when the next scene
	/// loads.
	/// </summary>
	static GameObject Make (string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.transform.SetParent (parent);
		go.SetActive (active);
		return go;
	}

	static AudioClip Clip (string name)
	{
		return new AudioClip { name = name };
	}

	static void MainMenu ()
	{
		Menu menu = Make ("Menu", null).AddComponent<Menu> ();
		menu.SelectLevel = Make ("SelectLevel", null, false);
		menu.ModeSelecton = Make ("ModeSelecton", null, false);
		menu.SelectLevelTime = Make ("SelectLevelTime", null, false);
		menu.LoadingScreen = Make ("LoadingScreen", null, false);
		// Index i of each of these arrays belongs to level i + 1.
		menu.locked = new GameObject[30];
		menu.lockedTimeTrail = new GameObject[30];
		menu.stars = new Transform[30];
		menu.starsTimeChallenge = new Transform[30];
		for (int i = 0; i < 30; i++) {
			menu.locked [i] = Make ("Level" + (i + 1) + "Lock", menu.SelectLevel.transform);
			menu.stars [i] = StarRow (i + 1, "Star", menu.SelectLevel.transform);
			menu.lockedTimeTrail [i] = Make ("Level" + (i + 1) + "TimeLock", menu.SelectLevelTime.transform);
			menu.starsTimeChallenge [i] = StarRow (i + 1, "TimeStar", menu.SelectLevelTime.transform);
		}
		AdsManager ads = Make ("AdsManager", null).AddComponent<AdsManager> ();
		// AdsTests look for these exact ids in the printed output.
		ads.unityAdID = "unity-game-id-placeholder";
		ads.admobInterstitialID = "admob-interstitial-id-placeholder";
		Make ("ShowAds", null).AddComponent<ShowAds> ();
	}

	/// <summary>
	/// A row of three star slots, each holding its lit star (inactive), then a child named after
	/// the level's scene.
	/// </summary>
	static Transform StarRow (int level, string kind, Transform parent)
	{
		// Level 4 with kind "TimeStar" gives row "Level4TimeStars" and slots "Level4TimeStar1" to
		// "Level4TimeStar3", each holding "Lit". "Level4" comes last as child 3.
		Transform row = Make ("Level" + level + kind + "s", parent).transform;
		for (int s = 1; s <= 3; s++) {
			Make ("Lit", Make ("Level" + level + kind + s, row).transform, false);
		}
		Make ("Level" + level, row);
		return row;
	}

	/// <summary>
	/// Level 1 to 30, or the endless board for 0.
	/// </summary>
	static void Level (int level)
	{
		// Endless has 4 faces. Levels 1 to 10 have 3, 11 to 20 have 4 and 21 to 30 have 5; Level21
		// gives 3 + 20 / 10 = 5.
		int faces = level == 0 ? 4 : 3 + (level - 1) / 10;
		GameController game = Make ("GameController", null).AddComponent<GameController> ();
		game.audioSource = game.gameObject.AddComponent<AudioSource> ();
		game.Bg = Make ("Bg", null).transform;
		game.Bg.gameObject.AddComponent<Image> ();
		game.ClickPointsParent = Make ("ClickPointsParent", null).transform;
		game.PosPointsParent = Make ("PosPointsParent", null).transform;
		game.colors = new Color[faces];
		game.colorLength = faces;
		for (int i = 0; i < faces; i++) {
			GameObject face = Make ("Face" + i, game.ClickPointsParent);
			// The chained assignment gives the face's Image and game.colors[i] the same palette
			// colour.
			face.AddComponent<Image> ().color = game.colors [i] = palette [i];
			// Child order matters, because tests read it by index: 0 is the FaceTalk, 1 the
			// bubble, 2 the hint. LevelTests expect only the hint (child 2) shown on the picked
			// face.
			FaceTalk talk = Make ("Face" + i + "Talk", face.transform).AddComponent<FaceTalk> ();
			talk.gameObject.AddComponent<Animator> ();
			talk.audioSource = talk.gameObject.AddComponent<AudioSource> ();
			talk.talkImage = Make ("Face" + i + "Bubble", face.transform, false);
			talk.text = talk.talkImage.AddComponent<Text> ();
			Make ("Face" + i + "Hint", face.transform, false);
			talk.timeForIdle = 3;
			talk.isIdle = true;
			talk.talk = Clip ("talk");
			talk.talk2 = Clip ("talk2");
			talk.talk3 = Clip ("talk3");
			talk.exp1 = Clip ("exp1");
			talk.exp2 = Clip ("exp2");
			talk.exp3 = Clip ("exp3");
		}
		// There are two more slots than faces, laid out three to a row by integer division. Three
		// faces give five slots: (0,0), (1,0), (2,0), (0,1), (1,1).
		for (int i = 0; i < faces + 2; i++) {
			Make ("Pos" + i, game.PosPointsParent).transform.position = new Vector3 (i % 3, i / 3, 0);
		}
		// These objects are found by tag, and the stub's FindWithTag only returns an active object
		// with that exact tag.
		Make ("Hide", null).tag = "Hide";
		GameObject deathFace = Make ("deathFace", null);
		deathFace.tag = "DeathFace";
		deathFace.AddComponent<Image> ();
		game.GameOver = Make ("GameOver", null, false);
		game.Complete = Make ("Complete", null, false);
		game.stars = new GameObject[3];
		for (int s = 0; s < 3; s++) {
			// The stars sit under the inactive Complete panel. Star0 is lit for three stars and
			// Star2 for one.
			game.stars [s] = Make ("Star" + s, game.Complete.transform, false);
		}
		game.Pause = Make ("Pause", null, false);
		game.LoadingScreen = Make ("LoadingScreen", null, false);
		game.clock = Make ("Clock", null).AddComponent<Text> ();
		game.txtScore = Make ("Score", null).AddComponent<Text> ();
		game.RightClickSound = Clip ("right");
		game.WrongClickSound = Clip ("wrong");
		game.ChangeColorSound = Clip ("changeColor");
		game.LaughSound = Clip ("laugh");
		game.funnyClips = new AudioClip[] { Clip ("funny1"), Clip ("funny2"), Clip ("funny3") };
		// The time tests check Game.timer against these bounds; a finish between starGold and
		// starSilver earns one star.
		game.starGold = 10;
		game.starSilver = 20;
		game.starBrowns = 30;
		// For Endless (level 0) these give "Level1" and "Level1TmeTrail". Tests read "Level2" and
		// "Level2TmeTrail" after Level1, so the keys must keep this spelling.
		game.openNextLevelString = "Level" + (level + 1);
		game.openNextLevelStringTime = "Level" + (level + 1) + "TmeTrail";
		game.isFirstLevel = level == 1;
		// Only Endless sets these; EndlessTests expect the pick time to fall by
		// endlessIncSelectRandomColorTime per correct tap up to a limit.
		if (level == 0) {
			game.isEndlessGame = true;
			game.isTalking = true;
			game.endlessIncSelectRandomColorTime = 0.5f;
			game.endlessIncChagneColorAfterDeleyTime = 0.1f;
			game.stopSpeedupCounter = 3;
		}
	}
}
