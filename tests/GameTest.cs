/*
 * Each test starts the game as example/ does (MainMenu loaded, PlayerPrefs empty), presses buttons
 * and runs frames with example/'s commands, and reads the scene and what was printed.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest
{
	protected StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		Console.SetOut (output);
		Program.Start ();
	}

	protected static void Run (params string[] lines)
	{
		foreach (string line in lines) {
			Program.Command (line);
		}
	}

	protected static GameController Game {
		get { return UnityEngine.Object.FindObjectOfType<GameController> (); }
	}

	/// <summary>
	/// Taps the target face (or another one) as its button would, then waits.
	/// </summary>
	protected static void Tap (bool right, float wait)
	{
		Run ("call GameController ClickOnCircle " + (right ? Game.colorIndex : (Game.colorIndex + 1) % Game.colorLength), "wait " + wait);
	}

	protected static GameObject Find (string name)
	{
		return Program.Find (name);
	}

	protected int Count (string text)
	{
		return output.ToString ().Split (text).Length - 1;
	}

	protected static string TextOf (string name)
	{
		return Find (name).GetComponent<Text> ().text;
	}

	protected static Color ColorOf (string name)
	{
		return Find (name).GetComponent<Image> ().color;
	}
}
