using GarlaLio.Models.Entities;

namespace Holders
{
    /// <summary>
    /// A flag of the open client that presets the company group of the GoA page
    /// (GrundsaetzeOrdnungsmaessigerAbschlusspruefungPage.SetupPresetGroups); no member of Mandant
    /// is shown to hold it, so it is unset (null: the page leaves the group unset and unlocked).
    /// </summary>
    internal sealed class FirmaPresetFlag
    {
        internal static bool? Read(Mandant mandant) { return null; }
    }

    /// <summary>
    /// A flag of the open year-end that presets the mode group of the GoA page; no member of
    /// Jahresabschluss is shown to hold it, so it is unset (null counts as false there).
    /// </summary>
    internal sealed class ModusPresetFlag
    {
        internal static bool? Read(Jahresabschluss jahresabschluss) { return null; }
    }
}
