// Members of DatentransferWindow that nothing calls: the document groups of the first tab, built by a layout
// that needs CreateGroupContent, regexWpSoft2Versions, GetVisibility and WpDefaultDocument.LegacyRtfAddDate, which
// exist nowhere. The loaded documents are listed by ImportWorker.OnLoadCompleted. Moved verbatim from
// DatentransferWindow.LoadDocuments.xaml.cs.
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.MVVM;
using GarlaLio.Models.Entities;

namespace GarlaLio.Windows
{
    public partial class DatentransferWindow : Window
    {
        private void AddDocumentNode(
            WpDocument wpdocument,
            int dockPanelIndex,
            int lastIndex,
            bool calledFromTimer)
        {
            // Names are recorded only once the window is loaded. Adding the same document Id twice
            // to the dictionary would throw.
            if (IsLoaded)
            {
                DocumentNames.Add(wpdocument.Id, wpdocument.Name);
            }

            SynGroupBox panel = CreateDocumentGroup(
                                   sourceDocuments,
                                   wpdocument,
                                   dockPanelIndex,
                                   lastIndex,
                                   calledFromTimer);

            // A null group is skipped rather than added to the first tab.
            if (panel != null) _ = FirstTabPanel.Children.Add(panel);
        }

        private SynGroupBox CreateDocumentGroup(
            WpDocumentsTree documentsTree,
            WpDocument wpdocument,
            int dockPanelIndex,
            int lastIndex,
            bool disabled)
        {
            SynGroupBox mandantenWpSynGroupBox = new SynGroupBox();

            mandantenWpSynGroupBox.Margin = new Thickness(2, 2, 2, 0);

            // Content is enabled only when the call did not come from the timer.
            mandantenWpSynGroupBox.Content = CreateGroupContent(documentsTree, wpdocument, dockPanelIndex, !disabled);

            mandantenWpSynGroupBox.Style = ItemStyle;

            if (!string.IsNullOrEmpty(wpdocument.WpDefaultDocument.LegacyRtfAddDate))
            {
                // Only documents whose legacy add date matches the pattern are pre-checked. The
                // last such match becomes the selected group.
                if (regexWpSoft2Versions.IsMatch(wpdocument.WpDefaultDocument.LegacyRtfAddDate))
                {
                    mandantenWpSynGroupBox.IsChecked = IsActive;

                    selectedGroupBox = mandantenWpSynGroupBox;
                }
            }

            Visibility visibilityStatus = GetVisibility(wpdocument);

            // Hidden still reserves layout space, so a zero height keeps the hidden group from
            // leaving a gap.
            if (visibilityStatus == Visibility.Hidden)
            {
                mandantenWpSynGroupBox.Height = 0;
            }

            mandantenWpSynGroupBox.Visibility = visibilityStatus;

            return mandantenWpSynGroupBox;
        }
    }
}
