// Stand-ins for the ad, analytics and sign-in services (Unity Ads, Unity Analytics, ZRAnalytics,
// Google Play Games, the Advertising fallback ad network): nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	// A zone is ready when it is in ReadyZones; Show hands the callback Result. Tests set both.
	public static class Advertisement
	{
		public static List<string> ReadyZones;
		public static ShowResult Result;
		public static bool isReady(string zone) { return ReadyZones.Contains(zone); }
		public static void Show(string zone, ShowOptions options)
		{
			Console.WriteLine("Ad " + zone + ": " + Result);
			options.resultCallback(Result);
		}
	}
}

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static void CustomEvent(string name, IDictionary<string, object> data)
		{
			Console.WriteLine("Analytics " + name + " " + string.Join(",", data));
		}
	}
}

namespace GooglePlayGames
{
	// Signs in on the frame after it is asked, as the real one answers later, and keeps the best
	// score of each leaderboard.
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance;
		public Dictionary<string, long> Scores = new Dictionary<string, long>();
		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}
		Action<bool> signingIn;
		public void Authenticate(Action<bool> callback) { signingIn = callback; }
		internal void Answer()
		{
			if (signingIn == null) return;
			Action<bool> callback = signingIn;
			signingIn = null;
			authenticated = true;
			callback(true);
		}
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!Scores.TryGetValue(board, out best) || score > best) Scores[board] = score;
			callback(true);
		}
		public void ShowLeaderboardUI()
		{
			foreach (var board in Scores) Console.WriteLine("Leaderboard " + board.Key + ": " + board.Value);
		}
	}
}

public static class ZRAnalytics
{
	public static void SendData(string category, string action, string label, long value)
	{
		Console.WriteLine("ZRAnalytics " + category + " " + action + " " + label + " " + value);
	}
}

// The fallback video-ad network: a video is watched at once, then MessageAds goes to TargetAds.
public class Advertising : MonoBehaviour
{
	public GameObject TargetAds;
	public string MessageAds;
	public int Watched;
	public void VideoShowHZ()
	{
		Watched++;
		TargetAds.SendMessage(MessageAds);
	}
}
