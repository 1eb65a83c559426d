/*
 * Stand-in for the Unity Ads service (UnityEngine.Advertisements): no ad is fetched or shown. It is
 * ready once initialized with a non-empty id; Show prints "Unity ad shows" and the placement, and
 * the shown ad finishes at once, so a rewarded video reports Finished through resultCallback.
 */
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static string gameId;

		/// <summary>
		/// Always false: a shown ad finishes within Show.
		/// </summary>
		public static bool isShowing {
			get { return false; }
		}

		public static void Initialize (string appId)
		{
			gameId = appId;
			Console.WriteLine ("Unity Ads initialized: " + appId);
		}

		public static bool IsReady ()
		{
			return !string.IsNullOrEmpty (gameId);
		}

		public static void Show ()
		{
			Console.WriteLine ("Unity ad shows");
		}

		public static void Show (string placementId, ShowOptions options)
		{
			Console.WriteLine ("Unity ad shows: " + placementId);
			options.resultCallback?.Invoke (ShowResult.Finished);
		}
	}
}
