// Stand-in for the GameAnalytics SDK: progression events are logged, not sent.
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAProgressionStatus { Start }

	public static class GameAnalytics
	{
		public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression)
		{
			Debug.Log("GameAnalytics: " + progressionStatus + " " + progression);
		}
	}
}
