namespace GooglePlayGames.BasicApi.Events
{
    /// The visibility of a game-defined event.
    /// Hidden events are visible to the player only after revealing them.
    /// Revealed events are visible to the player by default, but can be
    /// hidden by the player from within the game.
    public enum EventVisibility
    {
        /// Hidden.
        /// Event is always visible to the player after revealed.
        Hidden = 1,

        /// Revealed.
        /// Event is by default visible to the player. Can be hidden by the player
        /// from within the game.
        Revealed = 2,
    }
}
