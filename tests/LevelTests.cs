/*
 * Plays rounds of normal levels, Endless and the time challenge through the menu and
 * GameController buttons. Each load is followed by a wait, because the stub switches scenes only
 * at the start of the next frame. The tests then tap faces with Tap and read the objects Scenes
 * builds, PlayerPrefs and the printed sounds and ads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void LoadLevelStartsNormalPlayAndTheFirstPickPaintsTheBackground ()
	{
		Run ("call Menu LoadLevel Level1");
		// The scene has not changed yet, so this is MainMenu's loading screen.
		Assert.True (Find ("LoadingScreen").activeSelf);
		Run ("wait 0.1");
		GameController game = Game;
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.False (game.isTimeTrail);
		Assert.True (Find ("Hide").activeSelf);
		Assert.Equal (Color.white, ColorOf ("Bg"));
		Run ("wait 3");
		Transform face = game.ClickPoints [game.colorIndex].transform;
		Assert.Equal (game.colors [game.colorIndex], ColorOf ("Bg"));
		Assert.Equal (0, face.GetComponent<Image> ().color.a);
		// The picked face's children are Talk, Bubble and Hint, so only the hint shows.
		Assert.Equal (new[] { false, false, true }, Enumerable.Range (0, 3).Select (i => face.GetChild (i).gameObject.activeSelf));
		Assert.False (Find ("Hide").activeSelf);
		Assert.Equal ("0:03", TextOf ("Clock"));
		// 75.4 seconds plus one 1/64-second frame is about 75.42, which reads as 1 minute 15
		// seconds.
		game.timer = 75.4f;
		Program.Wait (Program.Step);
		Assert.Equal ("1:15", TextOf ("Clock"));
	}

	[Theory]
	[InlineData ("Level21")]
	[InlineData ("Endless")]
	public void EveryLayoutPutsEachFaceOnItsOwnSlotAndEveryPickIsALiveFace (string level)
	{
		// Stores 1 under the scene's own name, the key that finishing the level before it sets
		// (see "Level2" below).
		PlayerPrefs.SetInt (level, 1);
		Run ("call Menu LoadLevel " + level, "wait 3.1");
		GameController game = Game;
		Vector3[] slots = Enumerable.Range (0, game.PosPointsParent.childCount).Select (i => game.PosPointsParent.GetChild (i).position).ToArray ();
		for (int tap = 0; tap < 5; tap++) {
			// Where(face => face) uses Object's bool, so destroyed faces drop out.
			Vector3[] faces = game.ClickPoints.Where (face => face).Select (face => face.transform.position).ToArray ();
			Assert.Equal (faces.Length, faces.Distinct ().Count ());
			Assert.All (faces, position => Assert.Contains (position, slots));
			Assert.True (game.ClickPoints [game.colorIndex]);
			Assert.NotEqual (Color.white, game.colors [game.colorIndex]);
			Tap (true, 3);
		}
	}

	[Fact]
	public void ACorrectTapRemovesTheFaceAndClearingTheBoardCompletesTheLevel ()
	{
		Run ("call Menu LoadLevel Level1", "wait 3.1");
		GameController game = Game;
		GameObject face = game.ClickPoints [game.colorIndex];
		Vector3 where = face.transform.position;
		Color background = ColorOf ("Bg");
		Tap (true, 0);
		// The stub's == counts a destroyed object as null.
		Assert.True (face == null);
		Assert.True (Find ("deathFace").activeSelf);
		Assert.Equal (where, Find ("deathFace").transform.position);
		Assert.All (game.ClickPoints.Where (f => f), f => Assert.True (f.transform.GetChild (0).GetComponent<Animator> ().GetBool ("Scared")));
		Run ("wait 1.1");
		Assert.True (game.isTalking);
		Assert.NotEqual (background, ColorOf ("Bg"));
		Run ("wait 1");
		Assert.False (Find ("deathFace").activeSelf);
		// Level1 has three faces, so this tap and the next clear the board.
		Tap (true, 1.1f);
		Tap (true, 0.1f);
		Assert.True (Find ("Complete").activeSelf);
		Assert.True (Find ("Star0").activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("Level1stars"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level2"));
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void AWrongTapOrWrongclickEndsTheRoundAndShowsGameOverTwoSecondsLater (bool tap)
	{
		Run ("call Menu LoadLevel Level1", "wait 3.1");
		Tap (true, 0);
		// The target is taken after one correct tap; it must not change once the round is over
		// (checked at the end).
		int target = Game.colorIndex;
		if (tap) {
			Tap (false, 1.9f);
		} else {
			Run ("call GameController Wrongclick", "wait 1.9");
		}
		Assert.True (Game.isGameOver);
		Assert.True (Find ("Hide").activeSelf);
		Assert.All (Game.ClickPoints.Where (f => f), f => Assert.True (f.transform.GetChild (0).GetComponent<Animator> ().GetBool ("laughing")));
		Assert.Contains ("Sound: wrong", output.ToString ());
		// GameOver is still hidden 1.9 seconds after the wrong tap and shown by 2.1 seconds.
		Assert.False (Find ("GameOver").activeSelf);
		Run ("wait 0.2");
		Assert.True (Find ("GameOver").activeSelf);
		Run ("wait 3");
		Assert.Equal (target, Game.colorIndex);
	}

	[Fact]
	public void PauseStopsTheClockThePendingPickAndDeathFaceUntilResume ()
	{
		Run ("call Menu LoadLevel Level1", "wait 3.1");
		Tap (true, 0);
		Color background = ColorOf ("Bg");
		// Frames keep running during the 5-second wait, yet the clock, the background and the
		// death face all stay as they were.
		Run ("call GameController PauseFunc", "wait 5");
		Assert.True (Find ("Pause").activeSelf);
		Assert.Equal ("0:03", TextOf ("Clock"));
		Assert.Equal (background, ColorOf ("Bg"));
		Assert.True (Find ("deathFace").activeSelf);
		Run ("call GameController resume", "wait 2.1");
		Assert.False (Find ("Pause").activeSelf);
		// 0:03 before the pause plus 2.1 seconds after resuming reads 0:05.
		Assert.Equal ("0:05", TextOf ("Clock"));
		Assert.NotEqual (background, ColorOf ("Bg"));
		Assert.False (Find ("deathFace").activeSelf);
	}

	[Theory]
	[InlineData ("Restart", "Level1")]
	[InlineData ("Menu", "MainMenu")]
	public void RestartAndMenuLoadTheirSceneAndShowAnAdOnEveryFifthLoad (string button, string scene)
	{
		// Starting from 3, the first press shows no ad and the second does, after which the
		// counter is back at 0.
		PlayerPrefs.SetInt ("loadAdAgain", 3);
		Run ("call Menu LoadLevel Level1", "wait 0.1", "call GameController " + button);
		Assert.True (Find ("LoadingScreen").activeSelf);
		Run ("wait 0.1");
		Assert.Equal (scene, Application.loadedLevelName);
		Assert.Equal (0, Count ("Unity ad shows"));
		// Reloads Level1 directly, without a button.
		Application.LoadLevelAsync ("Level1");
		Run ("wait 0.1", "call GameController " + button);
		Assert.Equal (1, Count ("Unity ad shows"));
		Assert.Equal (0, PlayerPrefs.GetInt ("loadAdAgain"));
	}

	[Fact]
	public void NextLevelLoadsItAndShowsAnAd ()
	{
		Run ("call Menu LoadLevel Level1", "wait 0.1", "call GameController nextLevel Level2", "wait 0.1");
		Assert.Equal ("Level2", Application.loadedLevelName);
		Assert.Equal (1, Count ("Unity ad shows"));
	}

	[Fact]
	public void VoiceClipsPlayEveryFiveSecondsAfterTheFirstCorrectTapUntilTheRoundEnds ()
	{
		Run ("call Menu LoadLevel Level1", "wait 3.1");
		// Eleven seconds hold two clips, at about 5 and 10 seconds; after the wrong tap the count
		// stays at 2.
		Tap (true, 11);
		Assert.Equal (2, Count ("Sound: funny"));
		Tap (false, 11);
		Assert.Equal (2, Count ("Sound: funny"));
	}
}

public class EndlessTests : GameTest
{
	[Fact]
	public void ACorrectTapScoresRestoresTheFaceAndPicksAgainEverFasterToALimit ()
	{
		Run ("call Menu LoadLevel Endless", "wait 3.1");
		GameController game = Game;
		GameObject face = game.ClickPoints [game.colorIndex];
		// Both taps come before any frame runs, and the score of 1 shows only one of them counted.
		Tap (true, 0);
		Tap (true, 0);
		Assert.Equal ("1", TextOf ("Score"));
		Assert.False (game.isGameOver);
		// In Endless the tapped face comes back whole, and the background stays white until the
		// next pick, which comes within 2.6 seconds.
		Assert.Equal (1, face.GetComponent<Image> ().color.a);
		Assert.True (face.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (Color.white, ColorOf ("Bg"));
		Run ("wait 2.6");
		Assert.NotEqual (Color.white, ColorOf ("Bg"));
		for (int i = 0; i < 6; i++) {
			Tap (true, 3);
		}
		Assert.Equal ("7", TextOf ("Score"));
		// 3 − 4 × 0.5 = 1, so only four of the seven correct taps shortened the pick time.
		Assert.Equal (3 - 4 * game.endlessIncSelectRandomColorTime, game.selectRandomColorTime);
		Assert.False (Find ("Complete").activeSelf);
	}

	[Fact]
	public void AWrongTapEndsTheVoiceClipsAfterOneMore ()
	{
		Run ("call Menu LoadLevel Endless", "wait 3.1");
		Tap (false, 0);
		output.GetStringBuilder ().Clear ();
		Run ("wait 16");
		Assert.True (Game.isGameOver);
		// At most one clip follows the wrong tap in 16 seconds.
		Assert.InRange (Count ("Sound: funny"), 0, 1);
	}
}

public class TimeChallengeTests : GameTest
{
	[Fact]
	public void TheClockCountsDownFrom40AndAt0EndsTheRoundAndStays ()
	{
		Run ("call Menu LoadLevelTimeChallenge Level1");
		Assert.True (Find ("LoadingScreen").activeSelf);
		Run ("wait 1.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("mod"));
		// 40 − 1.1 = 38.9, which reads 0:38.
		Assert.Equal ("0:38", TextOf ("Clock"));
		Run ("wait 43");
		Assert.True (Game.isGameOver);
		Assert.True (Find ("GameOver").activeSelf);
		// The countdown stops at 0 and does not go negative.
		Assert.Equal (0, Game.timer);
		Assert.Equal ("0:00", TextOf ("Clock"));
	}

	[Fact]
	public void FinishingBetweenGoldAndSilverEarnsOneStarThatTheMenuLights ()
	{
		Run ("call Menu LoadLevelTimeChallenge Level1", "wait 3.1");
		Tap (true, 1.1f);
		// Waiting 20 seconds puts the timer between starGold and starSilver before the last tap.
		Tap (true, 20);
		Assert.InRange (Game.timer, Game.starGold, Game.starSilver);
		Tap (true, 0.1f);
		Assert.True (Find ("Star2").activeSelf);
		Assert.False (Find ("Star1").activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level1starsTimeChallenge"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Level2TmeTrail"));
		Run ("call GameController Menu", "wait 0.1");
		// Back in the menu, the first time-star slot of Level1 lights its Lit child.
		Assert.True (Find ("Level1TimeStar1").transform.GetChild (0).gameObject.activeSelf);
	}

	[Theory]
	[InlineData ("LoadLevel", "Level1stars")]
	[InlineData ("LoadLevelTimeChallenge", "Level1starsTimeChallenge")]
	public void ASlowFinishNeverLowersASavedRating (string load, string key)
	{
		// A saved 3 must survive a finish slow enough to earn fewer stars.
		PlayerPrefs.SetInt (key, 3);
		Run ("call Menu " + load + " Level1", "wait 3.1");
		Tap (true, 1.1f);
		Tap (true, 20);
		Tap (true, 0.1f);
		Assert.True (Find ("Star0").activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt (key));
	}
}
