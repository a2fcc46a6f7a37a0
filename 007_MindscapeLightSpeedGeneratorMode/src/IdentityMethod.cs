using System;

namespace Mindscape.LightSpeed.Generator.Model
{
    /// <summary>
    /// How primary key values are produced. Default means no explicit method; GuidComb mixes
    /// sequential bytes into guids.
    /// </summary>
    public enum IdentityMethod
    {
        /// <summary>
        /// No identity defined
        /// </summary>
        Default,
        /// <summary>
        /// Use a framework-controlled key table
        /// </summary>
        KeyTable,
        /// <summary>
        /// Use a client-side Guid 
        /// </summary>
        Guid,
        /// <summary>
        /// Use a sequence number
        /// </summary>
        Sequence,
        /// <summary>
        /// Use the identity column of the database (SqlServer, MySql, etc)
        /// </summary>
        IdentityColumn,
        /// <summary>
        /// Use a client GuidComb which contains sequential bytes as well as the regular guid bytes 
        /// (useful for clustered indexes on tables) - supported for pk fields and relationship source fields
        /// </summary>
        GuidComb,
        /// <summary>
        /// Use a sequence with multiple segments.
        /// </summary>
        MultiSequence
    }
}
