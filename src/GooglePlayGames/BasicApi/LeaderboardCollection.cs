/*
 * Chooses whether a leaderboard query covers public or social scores.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardCollection
    {
        Public = 1, Social = 2,
    }
}
