// Stand-in for the Google Play games services plug-in, a sign-in service that is not rebuilt here:
// connect() signs in at once (a test may set SignInFails), and achievements, increments and scores
// are kept in memory and printed. Only the members that StanAsset calls.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SA_Singleton<T> where T : class, new()
{
	static T _instance;
	public static T instance { get { return _instance ?? (_instance = new T()); } }
}

public class GooglePlayConnectionResult
{
	public GP_GamesActivityResultCodes code;
	public bool IsSuccess { get { return code == GP_GamesActivityResultCodes.RESULT_OK; } }
}

public class GooglePlayResult
{
	public bool isSuccess;
}

public class GooglePlayConnection
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static Action<GooglePlayConnectionResult> ActionConnectionResultReceived = delegate { };
	/// <summary>Set by a test to make sign-in fail.</summary>
	public static bool SignInFails;

	public void connect()
	{
		state = SignInFails ? GPConnectionState.STATE_DISCONNECTED : GPConnectionState.STATE_CONNECTED;
		Engine.Print("Google Play: " + (SignInFails ? "sign-in failed" : "signed in"));
		ActionConnectionResultReceived(new GooglePlayConnectionResult { code = SignInFails ? GP_GamesActivityResultCodes.RESULT_SIGN_IN_FAILED : GP_GamesActivityResultCodes.RESULT_OK });
	}
}

public class GooglePlayManager
{
	public static Action<GooglePlayResult> ActionLeaderboardsLoaded = delegate { };
	public readonly HashSet<string> Unlocked = new HashSet<string>();
	public readonly Dictionary<string, int> Steps = new Dictionary<string, int>();
	public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

	public void UnlockAchievement(string id)
	{
		Unlocked.Add(id);
		Engine.Print("Google Play: unlock " + id);
	}
	public void IncrementAchievement(string id, int steps)
	{
		// Steps add up without limit, unlike the service, which caps them at the achievement's
		// total and then unlocks it.
		Steps[id] = (Steps.TryGetValue(id, out var n) ? n : 0) + steps;
		Engine.Print("Google Play: increment " + id + " by " + steps);
	}
	public void SubmitScore(string leaderboardId, long score)
	{
		// Keeps the last score sent, even a lower one, unlike Google Play games services, where a
		// leaderboard keeps each player's best score.
		Scores[leaderboardId] = score;
		Engine.Print("Google Play: score " + score + " on " + leaderboardId);
	}
	public void SubmitScoreById(string leaderboardId, long score) { SubmitScore(leaderboardId, score); }
	public void ShowAchievementsUI() { Engine.Print("Google Play achievements: " + string.Join(", ", Unlocked.Concat(Steps.Select(s => s.Key + " " + s.Value)))); }
	public void ShowLeaderBoardsUI() { Engine.Print("Google Play leaderboards: " + string.Join(", ", Scores.Select(s => s.Key + " " + s.Value))); }
}

public class AndroidMessage
{
	public static AndroidMessage Create(string title, string message)
	{
		Engine.Print("Dialog: " + title + ": " + message);
		return new AndroidMessage();
	}
}
