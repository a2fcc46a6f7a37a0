using System.Windows;
using MinoTia;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.Unregelmaessigkeiten
{
    public partial class AufdeckungVonUnregelmaessigkeitenPage
    {
        /// <summary>
        /// The engagement properties the page asks of its document: the audit under IDW PS 480 and the duty of
        /// disclosure. No column or setting of this program holds them, so they keep their defaults.
        /// </summary>
        private readonly UnregelmaessigkeitenDocument KonzernDocument = new UnregelmaessigkeitenDocument();

        private sealed class UnregelmaessigkeitenDocument
        {
            public bool IstIdwPs480 { get; set; }

            public bool IstOffenlegungspflichtig { get; set; }

            public bool IstNichtOffenlegungspflichtig => !IstOffenlegungspflichtig;

            /// <summary>
            /// A value can be written when the page holds it.
            /// </summary>
            public bool StateEditable(WpDocumentValue documentValue)
            {
                return documentValue != null;
            }
        }

        /// <summary>
        /// Whether the year-end is drawn up under IFRS; nothing in this program records it, so it stays false.
        /// </summary>
        private bool isIfrs;

        private bool IsIFRS()
        {
            return isIfrs;
        }

        /// <summary>
        /// The page is the data context of its controls.
        /// </summary>
        private void SetDocumentDataBinding(FrameworkElement page, FrameworkElement container)
        {
            container.DataContext = page;
        }

        /// <summary>
        /// The answer group of a box, as its Tag gives it in the page's markup; a box without one counts as group 0.
        /// </summary>
        private static int GroupIndexOf(SynRadioCheckBox checkBox)
        {
            int index;
            return checkBox.Tag != null && int.TryParse(checkBox.Tag.ToString(), out index) ? index : 0;
        }

        /// <summary>
        /// The reason box is offered with the second document option; the signature can be given once the page's
        /// checks pass.
        /// </summary>
        private bool ShowUcCommentText()
        {
            ResultReasonTextBox.Visibility = DocumentOptionTwoCheckBox.IsChecked ? Visibility.Visible : Visibility.Collapsed;
            return CheckCanBeFinished();
        }

        /// <summary>
        /// The kind of text a transfer target of this page receives.
        /// </summary>
        private enum DataTransferType
        {
            DetailText,
            ResultText
        }

        /// <summary>
        /// A transfer target with the kind of text it receives and, for a result text, the text itself.
        /// </summary>
        private sealed class WpDocumentDataTransferTarget : DataTransferTarget
        {
            public WpDocumentDataTransferTarget(string persistenceId, string contextId, string targetValue)
                : base(persistenceId, contextId, targetValue)
            {
            }

            public DataTransferType DataTransferType { get; set; }

            public string DataTransferTargetText { get; set; }
        }
    }

    /// <summary>
    /// A part of a page is available while it is shown and enabled.
    /// </summary>
    internal static class PageAvailability
    {
        internal static bool IsPageAvailable(this FrameworkElement element)
        {
            return element.IsEnabled && element.Visibility == Visibility.Visible;
        }
    }
}
