namespace GooglePlayGames.BasicApi.Events
{
    using System;
    using System.Collections.Generic;
    using GooglePlayGames.BasicApi;

    /// <summary>
    /// Interface for Events in the Play Games API.
    ///
    /// This API is intended for use by games to record progress in
    /// recorded events.  Values are recorded and then later applied to
    /// achievements.  For example, the "Thief Friends" event could be
    /// associated with achievements for stealing from 10, 100,
    /// 1,000~friends.  As each friend is stolen from, the game
    /// increments the event with <see cref="IncrementEvent" />.
    ///
    /// This should be less stressful for the player's device and
    /// network, as values do not need to be reflected in the UI.  It
    /// also prevents every instance of stealing needing to be checked
    /// with a network call (is this player's friend an achievement
    /// unlock?) and allows for accurate rollup of achievement progress.
    /// </summary>
    public interface IEventsClient
    {
        /// <summary>
        /// Identifies a particular Event by ID.
        /// </summary>
        /// <param name="source">Source. The data source for fetching the
        /// events; data can be optionally loaded from a local cache.</param>
        /// <param name="callback">Callback. The callback to invoke when
        /// the data is loaded.</param>
        void FetchAllEvents(DataSource source,
            Action<ResponseStatus, List<IEvent>> callback);

        /// <summary>
        /// Get an Event's latest recorded progress value.
        /// </summary>
        /// <param name="source">Source. The data source for fetching the
        /// event; data can be optionally loaded from a local cache.</param>
        /// <param name="eventId">The ID of the event whose progress is being retrieved.</param>
        /// <param name="callback">Callback. The callback to invoke when
        /// the data is loaded.</param>
        void FetchEvent(DataSource source,
            string eventId, Action<ResponseStatus, IEvent> callback);

        /// <summary>
        /// Increments an Event by the number of steps given.  The new total is
        /// reflected in localy cached data and scheduled for a future upload
        /// to the network.
        /// </summary>
        /// <param name="eventId">The ID of the Event to increment.</param>
        /// <param name="stepsToIncrement">The number of Event steps to
        /// increment by.</param>
        void IncrementEvent(string eventId, uint stepsToIncrement);
    }
}
