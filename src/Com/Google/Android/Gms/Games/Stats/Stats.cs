namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Per-player statistics. The probability and percentile getters return floats, and the counts
	/// return ints.
	/// </summary>
	public interface PlayerStats
	{
		float getAverageSessionLength();
		
		float getChurnProbability();
		
		int getDaysSinceLastPlayed();
		
		int getNumberOfPurchases();
		
		int getNumberOfSessions();
		
		float getSessionPercentile();
		
		float getSpendPercentile();
		
		float getSpendProbability();
		
		float getHighSpenderProbability();
		
		float getTotalSpendNext28Days();
	}
	
	public interface Stats
	{
		/// <summary>
		/// Starts an asynchronous stats load. The result arrives through the returned
		/// PendingResult.
		/// </summary>
		global::Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
	
	public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
	{
		global::Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}
