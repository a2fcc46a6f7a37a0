namespace GarlaLio.Windows
{
    /// <summary>
    /// The texts RemoveMandantWindow and RemoveJahresabschlussWindow show (their StringResources).
    /// </summary>
    internal static class RemoveWindowResources
    {
        internal static string noMandantSelected => Translate.CheckoutCheckinWindowResources.MissingMandantText;
        internal static string main_selectJap => Translate.CheckoutCheckinWindowResources.MissingJahresabschlussText;
        internal static string caption_error => Translate.CheckoutCheckinWindowResources.MissingMandantCaption;
        internal static string remove_Error => "Fehler beim Entfernen";
        internal static string remove_Confirm => "Entfernen bestätigen";
        internal static string remove_IsActive => "Der Jahresabschluss ist geöffnet und kann nicht entfernt werden.";
        internal static string remove_IsArchived => "Der Jahresabschluss ist archiviert und kann nicht entfernt werden.";
        internal static string remove_IsCreating => "Der Jahresabschluss wird gerade erstellt und kann nicht entfernt werden.";
    }
}
