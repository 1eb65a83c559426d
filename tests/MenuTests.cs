/*
 * Tests of the main menu scene: each test sets PlayerPrefs or panel state, drives the scene
 * through Run commands such as "call Menu ..." and "wait ...", then checks which lock, star and
 * panel objects are active, the loaded scene name, captured output or the engine quit flag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// For a prefix such as "Level2Star", reports whether the first child of "Level2Star1",
	/// "Level2Star2" and "Level2Star3" is active.
	/// </summary>
	static bool[] Lit (string row)
	{
		return new[] { 1, 2, 3 }.Select (s => Find (row + s).transform.GetChild (0).gameObject.activeSelf).ToArray ();
	}

	[Fact]
	public void StartUnlocksTheFirstLevelsAndLightsTheSavedStarsOfUnlockedOnes ()
	{
		PlayerPrefs.SetInt ("Level2", 1);
		PlayerPrefs.SetInt ("Level2stars", 2);
		PlayerPrefs.SetInt ("Level3TmeTrail", 1);
		PlayerPrefs.SetInt ("Level3starsTimeChallenge", 3);
		PlayerPrefs.SetInt ("Level4stars", 3);
		Application.LoadLevelAsync ("MainMenu");
		// The scene loads asynchronously, so the wait lets its start code read the prefs set
		// above.
		Run ("wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Endless"));
		Assert.Equal (new[] { false, false, true }, new[] { "Level1Lock", "Level2Lock", "Level3Lock" }.Select (n => Find (n).activeSelf));
		Assert.Equal (new[] { false, true, false }, new[] { "Level1TimeLock", "Level2TimeLock", "Level3TimeLock" }.Select (n => Find (n).activeSelf));
		Assert.Equal (new[] { true, true, false }, Lit ("Level2Star"));
		Assert.Equal (new[] { true, true, true }, Lit ("Level3TimeStar"));
		// Level4 has saved stars but no unlock key, so its stars stay dark.
		Assert.Equal (new[] { false, false, false }, Lit ("Level4Star"));
	}

	[Fact]
	public void ALockedLevelLoadsInNeitherMode ()
	{
		// Level2 is requested in both modes, and this test sets no unlock key for it.
		Run ("call Menu LoadLevel Level2", "call Menu LoadLevelTimeChallenge Level2", "wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.False (Find ("LoadingScreen").activeSelf);
	}

	[Theory]
	[InlineData ("enableSelectLevel", "SelectLevel")]
	[InlineData ("enableSelectMode", "ModeSelecton")]
	[InlineData ("BackFromMode", null)]
	[InlineData ("BackFromSelect", "ModeSelecton")]
	[InlineData ("ShowTimeTrail", "SelectLevelTime")]
	[InlineData ("BackFromTimeTrail", "ModeSelecton")]
	public void EachPanelButtonShowsOnePanelOrNone (string button, string shown)
	{
		string[] panels = { "SelectLevel", "ModeSelecton", "SelectLevelTime" };
		// Every panel starts active, so the check proves the button hides the others.
		foreach (string panel in panels) {
			Find (panel).SetActive (true);
		}
		Run ("call Menu " + button);
		Assert.All (panels, panel => Assert.Equal (panel == shown, Find (panel).activeSelf));
	}

	[Fact]
	public void MoreOpensTheUrlAndExitQuits ()
	{
		Run ("call Menu more https://example.org/more");
		Assert.Contains ("Open URL: https://example.org/more", output.ToString ());
		Run ("call Menu exit");
		Assert.True (Engine.quit);
	}
}
