using JetBrains.Annotations;

namespace Mindscape.LightSpeed.Generator.Extraction
{
    /// <summary>
    /// A provider for extracting schemas from a PostgreSql version 9.x database.
    /// </summary>
    public class PostgreSql9 : PostgreSql8
    {
        /// <summary>
        /// Return the name of the provider.
        /// </summary>
        /// <remarks>
        /// The display name of the provider.
        /// </remarks>
        [NotNull]
        public override string Name
        {
            // Only the display name differs; all extraction logic, queries and type mapping come
            // unchanged from PostgreSql8.
            get { return "PostgreSql9"; }
        }
    }
}
