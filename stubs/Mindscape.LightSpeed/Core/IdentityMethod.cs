// Stand-in for Mindscape.LightSpeed.IdentityMethod (LightSpeed core, not served by any registry).
namespace Mindscape.LightSpeed
{
    /// <summary>
    /// How new identity values of an entity are made.
    /// </summary>
    public enum IdentityMethod
    {
        /// <summary>Ids handed out from a key table; what a type takes when nothing names another.</summary>
        KeyTable,

        /// <summary>Sequential (comb) Guids that keep inserts clustered.</summary>
        GuidComb,
    }
}
