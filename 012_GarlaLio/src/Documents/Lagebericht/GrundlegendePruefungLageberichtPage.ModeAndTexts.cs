using System;

namespace GarlaLio.Documents.Lagebericht
{
    public partial class GrundlegendePruefungLageberichtPage
    {
        /// <summary>
        /// Whether the page is shown as the further audit (point VIII); nothing sets it.
        /// </summary>
        public bool IsWeiterePruefung { get; set; }

        /// <summary>
        /// Whether the preliminary audit is set up, which lets the "any risks" answer decide if the
        /// further audit is needed; nothing sets it.
        /// </summary>
        private bool IS_VORPRUEFUNG_ERRICHTEN { get; set; }

        /// <summary>
        /// The help tab of the page; this program has none, so nothing is set up.
        /// </summary>
        private void InitHelpTab()
        {
        }

        /// <summary>
        /// The page's vocabulary and language texts; this program keeps no such texts, so nothing
        /// changes.
        /// </summary>
        private void UpdateVocabulary()
        {
        }

        private void LanguageUpdate()
        {
        }

        /// <summary>
        /// Shows or hides the page's library texts; no live code shows which texts or when, so
        /// nothing changes.
        /// </summary>
        private void ToggleLibraryTexts()
        {
        }

        /// <summary>
        /// Clears the page's properties for the follow-up process when it makes the further audit
        /// unnecessary; no live code shows which properties, so nothing is cleared.
        /// </summary>
        public void RemoveFolgeprozessProperties()
        {
        }
    }

    /// <summary>
    /// Header texts of the page shown as the further audit; the text table is not part of this
    /// build.
    /// </summary>
    internal static class Declarations
    {
        internal static string POINT_VIII_BESCHREIBUNG_WEITERE_PRUEFUNGEN
        {
            get { throw new NotSupportedException("The text table is not part of this build."); }
        }

        internal static string POINT_VIII_BESCHREIBUNG_WEITERE_PRUEFUNGEN_TEXT
        {
            get { throw new NotSupportedException("The text table is not part of this build."); }
        }
    }
}
