#region Usings

using System;

#endregion

namespace GarlaLio.DataAccess.DataModels.Utils
{
    /// <summary>
    ///     Event data for the EntityStateChanged event.
    /// </summary>
    public sealed class EntityStateChangedEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="EntityStateChangedEventArgs" /> class.
        /// </summary>
        /// <param name="previousState">Previous entity state.</param>
        /// <param name="newState">New entity state.</param>
        public EntityStateChangedEventArgs(EntityState previousState, EntityState newState)
        {
            // Both states are fixed at construction, so handlers see exactly the transition that
            // was raised.
            PreviousState = previousState;
            // NewState never equals PreviousState when raised from Entity, because setting the
            // same state returns early.
            NewState = newState;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the previous state of the entity.
        /// </summary>
        public EntityState PreviousState { get; }

        /// <summary>
        ///     Gets the new state of the entity.
        /// </summary>
        public EntityState NewState { get; }

        #endregion
    }
}
