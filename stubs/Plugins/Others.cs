// Stand-ins for the other plug-ins: the UniRate rating prompt (prints it), the OneSignal push
// types that OneSignalPlatform names (types only), and Unity Analytics (records and prints the start).
using UnityEngine;

public class UniRate
{
	public static readonly UniRate Instance = new UniRate();
	public void PromptIfNetworkAvailable() { Engine.Print("Rate prompt: please rate this game"); }
}

public class OneSignal
{
	public enum LOG_LEVEL { NONE, ERROR, WARN, INFO, DEBUG }
	public delegate void NotificationReceived(string message);
}

namespace UnityEngine.Cloud.Analytics
{
	public static class UnityAnalytics
	{
		public static string projectId;
		public static void StartSDK(string appId)
		{
			projectId = appId;
			Engine.Print("Analytics started: " + appId);
		}
	}
}
