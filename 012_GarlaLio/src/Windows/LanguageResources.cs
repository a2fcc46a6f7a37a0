namespace GarlaLio.Windows
{
    /// <summary>
    /// Texts of the client window and of the booking data editor.
    /// </summary>
    internal static class LanguageResources
    {
        internal static string CreateMandantWindow_Save_Click_Das_Ende_des_Geschaeftjahrs_fuer_
        {
            // The sentence is built as this text + client name + the next property.
            get { return "Das Ende des Geschäftsjahrs für "; }
        }

        internal static string CreateMandantWindow_Save_Click__wird_nicht_angezeigt_
        {
            // The leading space separates the name from the rest of the sentence.
            get { return " wird nicht angezeigt."; }
        }

        internal static string BdbAccountAssigned_08
        {
            get { return "Das Konto ist bereits zugeordnet."; }
        }

        internal static string BdbAccountAssigned_09
        {
            get { return "Kontenzuordnung"; }
        }

        internal static string BdbAccountAssigned_10
        {
            get { return "Das ausgewählte Konto ist kein Knotenkonto."; }
        }

        /// <summary>
        /// The trailing " ..." marks a running operation in the progress window.
        /// </summary>
        internal static string ProgressInfoWindow_Export
        {
            get { return "Export nach Excel ..."; }
        }

        internal static string BdbFibu_01
        {
            get { return "Die Exportdatei konnte nicht geöffnet werden."; }
        }

        internal static string BdbErrorCaption_01
        {
            get { return "Fehler"; }
        }
    }
}
