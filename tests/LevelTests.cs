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
