using GarlaLio.Models.Entities;

namespace GarlaLio
{
    /// <summary>
    /// The business year the accounting dialog works on: the open year-end, or the year chosen for the dialog.
    /// </summary>
    internal static class GlobalFilterData
    {
        internal static Jahresabschluss CurrentGeschaeftsjahr => WpSingleton.Instance.CurrentJahresabschluss;

        internal static Jahresabschluss CurrentJahresabschluss { get => WpSingleton.Instance.JahresabschlussForAccounting; set => WpSingleton.Instance.JahresabschlussForAccounting = value; }
    }
}
