/*
 * Contract for any source that returns a sequence of Migration objects; the attribute silences the
 * analyzer's property suggestion.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Mindscape.LightSpeed.Migrations
{
    public interface IMigrationLoader
    {
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IEnumerable<Migration> GetMigrations();
    }
}
