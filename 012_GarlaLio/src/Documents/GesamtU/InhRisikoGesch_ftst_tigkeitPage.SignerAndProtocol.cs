using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.GesamtU
{
    public partial class InhRisikoGeschaeftstaetigkeitPage : WpGesamtUBasicPage
    {
        /// <summary>
        /// Shows the signature in full or in part by the user's role. The user roles are not part of
        /// this build, so the signature stays as it is.
        /// </summary>
        private static void OnUpdateSignerStatus(WpBasicPage page, bool showFullSignature)
        {
        }

        /// <summary>
        /// After a risk choice: tells the signature whether the page can be finished.
        /// </summary>
        private void RefreshUI()
        {
            RefreshPageState(this);
        }

        /// <summary>
        /// Marks the cell of the export text the page saves under the name. No live code shows a rule
        /// for it, so it does nothing (as ExportTextHandover on the sibling pages).
        /// </summary>
        private void ActivateCellByName(string name)
        {
        }

        /// <summary>
        /// Ends what ActivateCellByName began; does nothing either.
        /// </summary>
        private void DeactivateCellByName()
        {
        }
    }

    /// <summary>
    /// The state of the page's user and annual report the page reads. The user roles and these
    /// report flags are not part of this build: each is a plain flag nothing sets (false).
    /// </summary>
    internal static class Globals
    {
        internal static readonly DokState Dok = new DokState();

        internal sealed class DokState
        {
            internal readonly UserState Nutzer = new UserState();

            internal readonly ReportState Jahresabschluss = new ReportState();

            internal readonly ExaminerState WsPruefer = new ExaminerState();

            internal bool IstWirtschaftsjahrHalbjahr { get; set; }
        }

        internal sealed class UserState
        {
            internal bool IstGeschaeftleiter { get; set; }

            internal bool IstPruefer { get; set; }
        }

        internal sealed class ReportState
        {
            internal bool IstEmpfängerbenennung { get; set; }
        }

        internal sealed class ExaminerState
        {
            internal bool istAktualisiert { get; set; }
        }
    }

    /// <summary>
    /// The protocol status of the page: shows or hides its two status labels.
    /// </summary>
    internal static class WSacKAmU_Protokoll_BS16AbschnC
    {
        internal static void SetYesOrNoOrNull(WpBasicPage page, bool isSet, TextBlock first, TextBlock second)
        {
            first.Visibility = second.Visibility = isSet ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    internal static class WpDocumentSignatureGesamtUExtensions
    {
        /// <summary>
        /// Marks the signature as logged (true/false) or leaves it open (null). The signature has no
        /// such mark in this build, so it does nothing.
        /// </summary>
        internal static void SetIsProtokolliert(this WpDocumentSignature signature, bool? isProtokolliert)
        {
        }
    }
}
