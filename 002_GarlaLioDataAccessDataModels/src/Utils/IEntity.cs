/*
 * Declares an entity contract with a Guid identity, a tracking flag, a state, a read-only
 * connection string, and Attach/Detach.
 */
using System;

namespace GarlaLio.DataAccess.DataModels.Utils
{
    public interface IEntity
    {
        Guid Id { get; set; }

        bool IsTrackingEnabled { get; set; }

        EntityState EntityState { get; set; }

        string ConnectionString { get; }

        void Attach(string connectionString);

        void Detach();
    }
}
