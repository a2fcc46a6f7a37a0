using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GarlaLio.Models;

namespace GarlaLio.Documents
{
    public partial class BeziehungenNahestehendenPersonenPage
    {
        /// <summary>
        /// Persistence id of the page value that keeps the ids of the documents chosen for the transfer.
        /// </summary>
        private const string PositivListenZusatzInformation = "DokumentJapKonzernPositivListenZusatzInformation";

        /// <summary>
        /// Plain flag: nothing in the program sets a pre-autumn phase, so it keeps its default.
        /// </summary>
        private bool IsPreAutumn() => false;

        /// <summary>
        /// The names shown are CheckedDocumentsForTransferNames, the page's DataContext, which the
        /// callers fill before; nothing else holds them.
        /// </summary>
        private void UpdatePositivListsNames()
        {
        }
    }

    /// <summary>
    /// The documents of the open (group) year-end, for the transfer of the positive lists.
    /// </summary>
    internal static class KonzernDokumenteManager
    {
        public static List<Guid> GetAllDocumentIds()
        {
            var jahresabschlussId = WpSingleton.Instance.CurrentJahresabschluss.Id;
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                return db.WpDocuments.Where(d => d.JahresabschlussId == jahresabschlussId).Select(d => d.Id).ToList();
            }
        }
    }

    /// <summary>
    /// The names of the documents chosen for a transfer.
    /// </summary>
    internal static class KonzernFunktionUebergabeManager
    {
        public static List<string> DocumentNames(List<Guid> documentIds)
        {
            if (documentIds == null || documentIds.Count == 0)
            {
                return new List<string>();
            }
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                return db.WpDocuments.Where(d => documentIds.Contains(d.Id)).Select(d => d.Name).ToList();
            }
        }
    }

    /// <summary>
    /// The transfer targets a page hands to the DatentransferWindow; the page adds its own.
    /// </summary>
    internal static class TargetEntityManager
    {
        public static List<DataTransferTarget> CreateDokumenteTargets()
        {
            return new List<DataTransferTarget>();
        }
    }

    /// <summary>
    /// Puts a list on the clipboard, one item a line.
    /// </summary>
    internal static class ClipBoardAccessor
    {
        public static void SetDataFromObjectListToClipBoard<T>(List<T> items)
        {
            Clipboard.SetText(string.Join(Environment.NewLine, items));
        }
    }

    /// <summary>
    /// The page's texts are German as written; there is no other language to translate them to.
    /// </summary>
    internal static class DocumentNameTranslator
    {
        public static void Translate(WpBasicPage page)
        {
        }
    }
}
