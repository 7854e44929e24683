using System;
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi.Events
{
    /// The client for retrieving and updating game-defined events.
    /// An event is a counter that the game maintains and the server aggregates.
    /// Examples of events are: 'Number of daily logins', 'Number of monsters killed', etc.
    /// Apart from a default event collection, 'events' may have their own collections.
    /// The collection of an event is specified by the game as part of the event definition.
    ///
    /// Simple Usecases In Games:
    /// * Number of daily logins (every day, games increments this by 1).
    /// * Number of monsters killed (every time a monster is killed, games increments this by 1).
    /// * Number of magicians turned into frogs (every time a wizard (ugh!) hits a magician with
    /// spell 'turn into a frog', games increments this by 1).
    /// * Number of fish caught (every time a fish is hooked and caught, games increments this by 1).
    /// * Number of cards found in booster packs (every time a booster pack is purchased, games
    /// increments a counter for each card found).
    /// 
    /// Implementation:
    /// The actual increments are done by the game and the batched events are persisted locally
    /// and pushed silently in batched form to the server. No data is pushed to the server when
    /// incrementing an event.
    /// The pushed data will be accessible only after it is pushed, and the state on the server
    /// is updated. The server aggregates the data and provides a final value for a particular
    /// event for a single player.
    /// In addition, the server also provides the aggregated counters for all the events of all
    /// the players, so that the leaderboards can be rendered. This final aggregated value is
    /// provided by the server when the data is pushed and the client is synced with the server.
    /// Should this final value be required from the game, this API provides fresh data from the
    /// server, and if this final aggregated value is not yet available, the server applies the
    /// last value stored on the server, and adds the unsynced increments to it to provide the
    /// most recent and fresh value.
    /// During times when incremental amounts to be applied are not available locally, for
    /// example, when the data is being fetched for the very first time, or when invalidated
    /// if the account is changed, the server counter values are returned directly.
    public interface IEventsClient
    {
        /// Fetches all events defined for the game.
        /// This defaults to fetching events fresh from the server.
        /// In case the estimated event counter value is needed, the
        /// <code>dataSource</code> must be set to
        /// <see cref="GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork.
        /// For options on DataSources, see <see cref="GooglePlayGames.BasicApi.DataSource"
        /// <param name="dataSource"> Data source.</param>
        /// <param name="callback"> A callback invoked when the events are fetched.
        /// The <see cref="ResponseStatus"/> parameter indicates the freshness of the
        /// data provided.
        void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

        /// Fetches the definition of the game-defined event with the provided ID.
        /// Note that events under moderation will not be returned.
        /// This defaults to fetching events fresh from the server.
        /// In case the estimated counter value for the event is needed, the
        /// <code>dataSource</code> must be set to
        /// <see cref="GooglePlayGames.BasicApi.DataSource.ReadCacheOrNetwork.
        /// <param name="dataSource"> Data source.</param>
        /// <param name="eventId">The identifier of the event.</param>
        /// <param name="callback"> A callback invoked when the event is fetched.
        /// The <see cref="ResponseStatus"/> parameter indicates the freshness of the
        /// data provided.
        void FetchEvent(DataSource source, string eventId,
                        Action<ResponseStatus, IEvent> callback);

        /// Asynchronously increment the identified event by the
        /// specified amount for the currently authenticated player. The  eventId
        /// can be an internal eventId created for testing in the developer console.
        /// Should the user change the account, the data is reset and no longer available
        /// even after signing back into the same account.
        /// <param name="eventId">The event identifier.</param>
        /// <param name="stepsToIncrement">The amount to increment the event.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
