/*
 * Wraps Google Play Games calls for scores, achievements and the leaderboard and achievement
 * screens, reached through a lazily cached scene instance. Each submit or unlock is skipped unless
 * the connection state is STATE_CONNECTED, and nothing is queued for later. onStart connects once
 * through a coroutine. The show methods connect on demand and subscribe a static handler that
 * reports a failed connection in a native dialog.
 */
using System.Collections;
using UnityEngine;

public class StanAsset : MonoBehaviour		//Wrapper for stan asset API
{
	string leaderboardID = string.Empty;

	static StanAsset _instance;

	/// <summary>
	/// The scene is searched only while the cache is null, and Unity compares a destroyed object
	/// equal to null, so a destroyed instance triggers a fresh search.
	/// </summary>
	public static StanAsset instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<StanAsset>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Converts seconds to whole milliseconds by truncation: 12.3456 seconds becomes 12345.6, and
	/// the long cast turns that into 12345.
	/// </summary>
	public void AddScore(float seconds)
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			SA_Singleton<GooglePlayManager>.instance.SubmitScoreById(leaderboardID, (long)(seconds * 1000));
	}

	/// <summary>
	/// Submits the raw integer without any unit conversion, to the leaderboard id the caller
	/// passes.
	/// </summary>
	public void AddScore(string LBID, int i)		//for difficulty mode scores
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			SA_Singleton<GooglePlayManager>.instance.SubmitScore(LBID, i);
	}

	public void IncrementAchievement(string achiev, int amount)		//for achievements with multiple steps
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.IncrementAchievement(achiev, amount);
		}
	}

	public void CoinPerRun(int coins)
	{
	}

	/// <summary>
	/// The thresholds are separate ifs, not else-ifs, so a 50-second run unlocks the 15, 30 and 45
	/// achievements in one call. Achievements already earned are requested again on every call that
	/// qualifies.
	/// </summary>
	public void CheckTimeAchievements(float time)		//for achievements based on length of runs
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			if (time >= 15)
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_youre_getting_the_hang_of_it");
			if (time >= 30)
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_much_better");
			if (time >= 45)
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_not_many_people_got_here");
			if (time >= 60)
				SA_Singleton<GooglePlayManager>.instance.UnlockAchievement("achievement_you_are_a_legendary_mate..");
		}
	}

	public void UnlockFollowingAchievement(string achievementName)
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
			SA_Singleton<GooglePlayManager>.instance.UnlockAchievement(achievementName);
	}

	/// <summary>
	/// The string form of StartCoroutine finds the iterator by method name, so renaming
	/// StartGooglePlay breaks this call without a compile error.
	/// </summary>
	public void onStart()
	{
		if (!alreadyRanStartGooglePlay)
			StartCoroutine("StartGooglePlay");
	}

	bool alreadyRanStartGooglePlay = false;		//to ensure this doesn't run twice

	/// <summary>
	/// The one-second pause is a fixed wait, not a wait for the connection result. The flag is set
	/// after it whether or not connect succeeded.
	/// </summary>
	IEnumerator StartGooglePlay()
	{
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayConnection>.instance.connect();
			yield return new WaitForSeconds(1f);
		}
		alreadyRanStartGooglePlay = true;
	}

	static void ActionConnectionResultReceived(GooglePlayConnectionResult result)
	{
		// Unsubscribes first, so a tap on achievements or leaderboards shows at most one dialog.
		GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;
		// Success does nothing here: the achievements or leaderboard screen that prompted the
		// connect is not opened afterward, so the user has to tap again.
		if (result.IsSuccess)
		{
		}
		else
		{
			AndroidMessage.Create("Connection Failed", result.code.ToString());
		}
	}

	/// <summary>
	/// Removes itself from the event on its first call, so it handles a single load result.
	/// </summary>
	void OnLeaderBoardsLoaded(GooglePlayResult result)
	{
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		if (result.isSuccess)
		{
		}
	}

	/// <summary>
	/// When not connected, this only starts a connection, and the achievements screen is not shown
	/// in that call.
	/// </summary>
	public void ShowAchievements()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.ShowAchievementsUI();
		} else
		{
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}

	/// <summary>
	/// Follows the same connect-on-demand path as ShowAchievements and opens the leaderboards
	/// screen only when already connected.
	/// </summary>
	public void ShowLeaderboad()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			SA_Singleton<GooglePlayManager>.instance.ShowLeaderBoardsUI();
		} else
		{
			GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
			SA_Singleton<GooglePlayConnection>.instance.connect();
		}
	}
}
