/*
 * Declares the common API's Result, which exposes a status, and a ResultCallback limited to Result
 * types; Stats.loadPlayerStats returns a pending result, and the player-stats result pairs that
 * status with PlayerStats.
 */
namespace Com.Google.Android.Gms.Common.Api {
    public interface Result 
    {
        Status getStatus();
    }
    
    public interface ResultCallback<R>
        where R : Result
    {
        void onResult(R arg_Result_1);
    }
}
namespace Com.Google.Android.Gms.Games.Stats {
    public interface Stats
    {
        Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }
    
    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
        PlayerStats getPlayerStats();
    }
}
