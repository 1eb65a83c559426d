/*
 * The start: does the engine's part. It loads "MainMenu", then reads commands, one a line:
 * "call TYPE METHOD [ARG]" presses a button, "wait SECONDS" runs frames, "show NAME" prints an
 * object and its children. The end of input, or Application.Quit, ends it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public const float Step = 1f / 64;

	public static void Main ()
	{
		Start ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) {
			Command (line);
		}
	}

	public static void Start ()
	{
		Engine.Reset ();
		Engine.buildScene = Scenes.Build;
		Application.LoadLevelAsync ("MainMenu");
		Engine.Frame (Step);
	}

	public static void Wait (float seconds)
	{
		for (int i = (int)Math.Round (seconds / Step); i > 0; i--) {
			Engine.Frame (Step);
		}
	}

	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds;
		if (words.Length >= 3 && words [0] == "call") {
			Call (words [1], words [2], words.Length > 3 ? string.Join (" ", words.Skip (3)) : null);
		} else if (words.Length == 2 && words [0] == "wait" && float.TryParse (words [1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
			Wait (seconds);
		} else if (words.Length == 2 && words [0] == "show") {
			Show (words [1]);
		} else if (words.Length > 0) {
			Console.WriteLine ("Unknown command: " + line);
		}
	}

	/// <summary>
	/// What a button's OnClick does: calls the public method on the loaded scene's component of
	/// that type, or the static one, with the argument converted to the parameter's type.
	/// </summary>
	static void Call (string typeName, string methodName, string arg)
	{
		Type type = typeof (GameController).Assembly.GetType (typeName);
		if (type == null) {
			Console.WriteLine ("Unknown type: " + typeName);
			return;
		}
		MethodInfo method = type.GetMethods ().FirstOrDefault (m => m.Name == methodName && m.GetParameters ().Length == (arg == null ? 0 : 1));
		if (method == null) {
			Console.WriteLine ("Unknown method: " + typeName + "." + methodName);
			return;
		}
		UnityEngine.Object target = UnityEngine.Object.FindObjectOfType (type);
		if (!method.IsStatic && !target) {
			Console.WriteLine ("No " + typeName + " in scene " + Application.loadedLevelName);
			return;
		}
		object result = Engine.Run (() => method.Invoke (method.IsStatic ? null : target, arg == null ? null
			: new object[] { Convert.ChangeType (arg, method.GetParameters () [0].ParameterType, CultureInfo.InvariantCulture) }));
		if (method.ReturnType != typeof (void)) {
			Console.WriteLine (result);
		}
	}

	public static GameObject Find (string name)
	{
		return Engine.objects.FirstOrDefault (o => o.name == name);
	}

	static void Show (string name)
	{
		GameObject go = Find (name);
		if (go == null) {
			Console.WriteLine ("No object named " + name);
			return;
		}
		Describe (go, "");
		for (int i = 0; i < go.transform.childCount; i++) {
			Describe (go.transform.GetChild (i).gameObject, "  ");
		}
	}

	static void Describe (GameObject go, string indent)
	{
		Image image = go.GetComponent<Image> ();
		Text text = go.GetComponent<Text> ();
		Console.WriteLine (indent + go.name + (go.activeSelf ? " active" : " inactive")
			+ (image != null ? " color " + image.color : "") + (text != null ? " text \"" + text.text + "\"" : "")
			+ " at " + go.transform.position);
	}
}
