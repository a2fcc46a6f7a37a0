/*
 * Converts between this ProviderType and the generator's by numeric cast; nothing is checked, so
 * undefined values pass through unchanged.
 */
using db = Mindscape.LightSpeed.Generator.Extraction;

namespace Mindscape.LightSpeed.Migrations
{
    static class ProviderTypeExtensions
    {
        internal static db.ProviderType ToDb(this ProviderType providerType)
        {
            return (db.ProviderType)providerType;
        }

        internal static ProviderType FromDb(db.ProviderType providerType)
        {
            return (ProviderType)providerType;
        }
    }
}
