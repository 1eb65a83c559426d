/*
 * Runs Level1's faces frame by frame to check their idle bubbles and their Scared and laughing
 * states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FaceTests : GameTest
{
	[Fact]
	public void IdleChatterShowsABubbleWithItsLineForTwoSecondsButNeverOnTheHiddenFace ()
	{
		Run ("call Menu LoadLevel Level1", "wait 3.1");
		FaceTalk[] faces = Game.ClickPoints.Select (face => face.transform.GetChild (0).GetComponent<FaceTalk> ()).ToArray ();
		FaceTalk hidden = faces [Game.colorIndex];
		// Runs up to 60 seconds in 1/64-second frames until some bubble shows, checking every
		// frame that the face at colorIndex stays silent.
		for (int frame = 0; frame < 64 * 60 && !faces.Any (face => face.talkImage.activeSelf); frame++) {
			Program.Wait (Program.Step);
			Assert.False (hidden.talkImage.activeSelf);
		}
		FaceTalk talking = faces.First (face => face.talkImage.activeSelf);
		Assert.NotEmpty (talking.text.text);
		Assert.Matches ("Sound: (talk|exp)", output.ToString ());
		// The bubble is still up 2.2 seconds on and gone by 2.4 seconds.
		Program.Wait (2.2f);
		Assert.True (talking.talkImage.activeSelf);
		Program.Wait (0.2f);
		Assert.False (talking.talkImage.activeSelf);
		for (int frame = 0; frame < 64 * 60; frame++) {
			Program.Wait (Program.Step);
			Assert.False (hidden.talkImage.activeSelf);
		}
	}

	[Fact]
	public void AScaredFaceStopsIdlingForAMomentAndALaughingOneLaughs ()
	{
		Run ("call Menu LoadLevel Level1", "wait 0.1");
		FaceTalk face = Find ("Face0Talk").GetComponent<FaceTalk> ();
		Animator animator = face.GetComponent<Animator> ();
		face.ScaredEnable ();
		Assert.True (animator.GetBool ("Scared"));
		Assert.False (face.isIdle);
		// Within 0.2 seconds Scared is off and idling is back on.
		Run ("wait 0.2");
		Assert.False (animator.GetBool ("Scared"));
		Assert.True (face.isIdle);
		face.laugh ();
		Assert.True (animator.GetBool ("laughing"));
	}
}
