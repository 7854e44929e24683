/// <summary>
/// Gathers the string identifiers for the game's achievements and leaderboards in one static class,
/// so call sites use named constants instead of literal IDs, with the achievement_ and leaderboard_
/// prefixes telling the two kinds apart. Because each value is const, the compiler copies it into
/// every assembly that reads it, so changing an ID means rebuilding those callers as well.
/// </summary>
public static class GPGSIds
{
    public const string achievement_very_hard = "<ACHIEVEMENT_VERY_HARD_ID>";
    public const string achievement_fighter = "<ACHIEVEMENT_FIGHTER_ID>";
    public const string leaderboard_infinite_junkyard = "<LEADERBOARD_INFINITE_JUNKYARD_ID>";
    public const string achievement_kawaii = "<ACHIEVEMENT_KAWAII_ID>";
    public const string achievement_hard = "<ACHIEVEMENT_HARD_ID>";
    public const string achievement_insane = "<ACHIEVEMENT_INSANE_ID>";
    public const string achievement_highscore_300 = "<ACHIEVEMENT_HIGHSCORE_300_ID>";
    public const string achievement_highscore_200 = "<ACHIEVEMENT_HIGHSCORE_200_ID>";
    public const string achievement_highscore_100 = "<ACHIEVEMENT_HIGHSCORE_100_ID>";
    public const string achievement_breaker = "<ACHIEVEMENT_BREAKER_ID>";
    public const string leaderboard_infinite_on_the_roof = "<LEADERBOARD_INFINITE_ON_THE_ROOF_ID>";
    public const string leaderboard_infinite_the_escape = "<LEADERBOARD_INFINITE_THE_ESCAPE_ID>";
    public const string leaderboard_infinite_wilderness = "<LEADERBOARD_INFINITE_WILDERNESS_ID>";
    public const string achievement_playah = "<ACHIEVEMENT_PLAYAH_ID>";
    public const string achievement_jumper = "<ACHIEVEMENT_JUMPER_ID>";
}
