using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void LoadLevelStartsNormalPlayAndTheFirstPickPaintsTheBackground ()
	{
		Run ("call Menu LoadLevel Level1", "wait 0.1");
		GameController game = Object.FindObjectOfType<GameController> ();
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.False (game.isTimeTrail);
		Assert.Equal (Color.white, ColorOf ("Bg"));
		Run ("wait 3");
		Assert.Equal (game.colors [game.colorIndex], ColorOf ("Bg"));
	}
}

public class EndlessTests : GameTest
{
	[Fact]
	public void AWrongTapEndsTheVoiceClipsAfterOneMore ()
	{
		Run ("call Menu LoadLevel Endless", "wait 3.1");
		Tap (false, 0);
		output.GetStringBuilder ().Clear ();
		Run ("wait 16");
		Assert.True (Game.isGameOver);
		Assert.InRange (output.ToString ().Split ("Sound: funny").Length - 1, 0, 1);
	}
}

public class TimeChallengeTests : GameTest
{
	[Fact]
	public void FinishingBetweenGoldAndSilverEarnsOneStarThatTheMenuLights ()
	{
		Run ("call Menu LoadLevelTimeChallenge Level1", "wait 3.1");
		Tap (true, 1.1f);
		Tap (true, 20);
		Assert.InRange (Game.timer, Game.starGold, Game.starSilver);
		Tap (true, 0.1f);
		Assert.True (Find ("Star2").activeSelf);
		Assert.False (Find ("Star1").activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("Level1starsTimeChallenge"));
		Run ("call GameController Menu", "wait 0.1");
		Assert.True (Find ("Level1TimeStar1").transform.GetChild (0).gameObject.activeSelf);
	}
}
