/*
 * Chooses whether leaderboard results start at the top or around the player.
 */
namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1, PlayerCentered = 2,
    }
}
