/*
 * Works out from the visible radio and check boxes in GroupsPanel whether the irregularities hint
 * applies, shows or hides the transfer controls to match, and lets the user copy texts into other
 * documents through a DatentransferWindow. CalcShowUnregelmaessigkeitenhinweis produces a
 * three-state CheckState that UpdateDisplayIndicator, CopyValue_Click and CheckCanBeFinished all
 * use. The Guids of the documents picked for transfer live in checkedDocumentGuidsForTransfer, are
 * mirrored as names in CheckedDocumentsForTransferNames for the list box, and are stored as a
 * binary blob in the document value found under DatentransferWindow_Text_0007. LoadPage reads that
 * blob back through GuidListSerializationBinder, and InitPage must run before value changes
 * refresh the indicator or the list box shows names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MinoTia;
using GarlaLio.Helpers;
using GarlaLio.DataTransfer;
using GarlaLio.Konzern.Documents;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;

namespace GarlaLio.Documents.Unregelmaessigkeiten
{
    /// <summary>
    /// Interaktionslogik für AufdeckungVonUnregelmaessigkeitenPage.xaml
    /// </summary>
    public partial class AufdeckungVonUnregelmaessigkeitenPage : KonzernBasicPage
    {
        /// <summary>
        /// Chosen in CopyValue_Click from the CheckState or from the two transfer check boxes;
        /// Undefined makes the click do nothing except re-evaluate the signature control.
        /// </summary>
        public enum TransferMode
        {
            Undefined = 0,
            All = 1,
            Selected = 2,
        }

        /// <summary>
        /// Result of CalcShowUnregelmaessigkeitenhinweis: None means the hint does not apply,
        /// Partial means it applies but no earlier group set wouldBeHidden, and Complete means it
        /// applies and wouldBeHidden was set.
        /// </summary>
        private enum CheckState
        {
            None = 0,
            Partial = 1,
            Complete = 2,
        }

        // Anfang - Documents zur Übernahme
        public ObservableCollection<String> CheckedDocumentsForTransferNames;
        /// <summary>
        /// Null until LoadPage finds a stored blob or a transfer assigns it, so every reader must
        /// allow for null, as HasCheckedDocumentsForTransfer does by treating null as empty.
        /// </summary>
        private List<Guid> checkedDocumentGuidsForTransfer;
        // simplified check if the user selected any documents for transfer at all
        private bool HasCheckedDocumentsForTransfer
        {
            get
            {
                if (this.checkedDocumentGuidsForTransfer != null)
                {
                    return (this.checkedDocumentGuidsForTransfer.Count > 0);
                }
                else
                {
                    return false;
                }
            }
        }
        // Ende - Documents zur Übernahme

        public AufdeckungVonUnregelmaessigkeitenPage()
        {
            InitializeComponent();
            this.SetDocumentDataBinding(this, this.RootDockPanel);
            // The code here only clears and refills this collection and never replaces it, which
            // keeps the ItemsSource binding made in InitPage valid.
            CheckedDocumentsForTransferNames = new ObservableCollection<String>();
        }

        public override void InitPage()
        {
            base.InitPage();
            // IDW PS 480 documents use the inverse visibility rule, where the panels start
            // collapsed, while all other documents start with them visible.
            if (this.KonzernDocument.IstIdwPs480)
            {
                UpdateVisibilityIdwPs();
            }
            else
            {
                UpdateVisibilityIsa();
            }
            // Each value change of any radio or check box on the page recomputes the CheckState
            // and the transfer controls through AufdeckungRCB_ValueChanged.
            List<SynRadioCheckBox> allGrpRadioCheckBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();
            allGrpRadioCheckBoxes.ForEach((cb) => cb.ValueChanged += this.AufdeckungRCB_ValueChanged);

            foreach (SynRadioCheckBox cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
            {
                cb.ValueChanged += this.Cb_ValueChanged;
            }
            // Runs after the visibility setup, because CalcShowUnregelmaessigkeitenhinweis only
            // counts boxes whose IsVisible is true.
            RefreshResult();
            // Documents zur Übernahme:
            this.CheckedDocumentsListBox.ItemsSource = CheckedDocumentsForTransferNames;
        }

        public override void RefreshResult()
        {
            // The indicator and transfer controls are updated before the base refresh runs.
            UpdateDisplayIndicator();
            base.RefreshResult();
        }

        public void UpdateVisibilityIsa()
        {
            // The panels stay visible unless the document is disclosure-required and the sibling
            // EinschaetzungUnregelmaessigkeitenPage, found among the Parent's logical children,
            // reports IsIsa. If that page is missing, they stay visible.
            Visibility visibility = Visibility.Visible;

            if (this.KonzernDocument.IstOffenlegungspflichtig)
            {
                EinschaetzungUnregelmaessigkeitenPage einschaetzungUnregelmaessigkeiten = this.Parent.FindLogicalChildren<Page>().OfType<EinschaetzungUnregelmaessigkeitenPage>().FirstOrDefault();

                if (einschaetzungUnregelmaessigkeiten != null && einschaetzungUnregelmaessigkeiten.IsIsa)
                {
                    visibility = Visibility.Collapsed;
                }
            }

            IsaPanel.Visibility = visibility;
            IsaGroupBox.Visibility = visibility;
            IdwGroupBox.Visibility = visibility;
        }

        public void UpdateVisibilityIdwPs()
        {
            // This is the mirror of UpdateVisibilityIsa: the panels are collapsed by default and
            // become visible only when the document is IDW PS 480 and the sibling assessment page
            // reports IsIdwPs480. The same three controls are set together.
            Visibility visibility = Visibility.Collapsed;

            if (this.KonzernDocument.IstIdwPs480)
            {
                EinschaetzungUnregelmaessigkeitenPage einschaetzungUnregelmaessigkeiten = this.Parent.FindLogicalChildren<Page>().OfType<EinschaetzungUnregelmaessigkeitenPage>().FirstOrDefault();

                if (einschaetzungUnregelmaessigkeiten != null && einschaetzungUnregelmaessigkeiten.IsIdwPs480)
                {
                    visibility = Visibility.Visible;
                }
            }

            IsaPanel.Visibility = visibility;
            IsaGroupBox.Visibility = visibility;
            IdwGroupBox.Visibility = visibility;
        }

        /// <summary>
        /// Resets the transfer area so that UpdateDisplayIndicator only has to switch on what the
        /// current state needs.
        /// </summary>
        private void HideTransferControls()
        {
            TransferTitleTextBlock.Visibility = Visibility.Collapsed;
            TransferDetailTextBlock.Visibility = Visibility.Collapsed;
            TransferHintTextBlock.Visibility = Visibility.Collapsed;
            TransferGroupBox.Visibility = Visibility.Collapsed;
            SingleSourcePanel.Visibility = Visibility.Collapsed;
            CopyAllTextBox.Visibility = Visibility.Collapsed;
            CopySelectedTextBox.Visibility = Visibility.Collapsed;
            ResultSummaryControl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Only visible groups and visible boxes count. In each group the boxes with GroupIndexOf
        /// equal to 1 are the normal units. For a disclosure-required document whose checked
        /// index-1 box has a GroupName starting with Text_0016, the units become the boxes with
        /// index above 1. A group whose units are all unchecked turns the hint on and stops the
        /// loop. Groups with checked units can set wouldBeHidden before that happens.
        /// </summary>
        private CheckState CalcShowUnregelmaessigkeitenhinweis()
        {
            if (GroupsPanel.IsPageAvailable())
            {
                bool showUnregelmaessigkeitenhinweis = false;
                bool wouldBeHidden = false;

                var cbGroups = UIHelper.FindLogicalChildren<SynGroupBox>(GroupsPanel);
                foreach (SynGroupBox cbGroup in cbGroups.Where(g => g.IsVisible))
                {
                    IEnumerable<SynRadioCheckBox> seOrItems = UIHelper.FindLogicalChildren<SynRadioCheckBox>(cbGroup).Where(rb => rb.IsVisible);

                    // die gleichzeitig checkbaren Belege ..
                    IEnumerable<SynRadioCheckBox> simultaneousCbs = seOrItems.Where(cb => GroupIndexOf(cb) == 1);
                    IEnumerable<SynRadioCheckBox> grp1Cbs = seOrItems.Where(cb => GroupIndexOf(cb) > 1);
                    IEnumerable<SynRadioCheckBox> units;
                    // The GroupName is lowercased before the prefix test, so the comparison
                    // depends on the case of the resource string.
                    if (this.KonzernDocument.IstOffenlegungspflichtig
                        && simultaneousCbs.Any(cb => cb.IsChecked == true
                                                     && !String.IsNullOrWhiteSpace(cb.GroupName)
                                                     && cb.GroupName.ToLower().StartsWith(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0016)))
                    {
                        units = grp1Cbs;
                    }
                    else
                    {
                        units = simultaneousCbs;
                    }
                    IEnumerable<SynRadioCheckBox> checkedCbs = units.Where(cb => cb.IsChecked == true);

                    // A group without any units of the selected kind is skipped and can neither
                    // trigger the hint nor set wouldBeHidden.
                    if (units.Any())
                    {
                        if (!checkedCbs.Any())
                        {
                            showUnregelmaessigkeitenhinweis = true;
                            break;
                        }
                        else
                        {
                            // For disclosure-required documents every unit has GroupIndexOf 1 or
                            // above, so any group with a checked unit sets wouldBeHidden. Example:
                            // group A has a checked unit and group B has none. A then B gives
                            // Complete, while B then A breaks at B first and gives Partial.
                            if (this.KonzernDocument.IstOffenlegungspflichtig)
                            {
                                if (!wouldBeHidden)
                                {
                                    wouldBeHidden = units.Any((cb) => cb.IsChecked == true && GroupIndexOf(cb) >= 1);
                                }
                            }
                            else
                            {
                                if (!wouldBeHidden)
                                {
                                    wouldBeHidden = units.Any((cb) => cb.IsChecked == true
                                                                      && !String.IsNullOrWhiteSpace(cb.GroupName)
                                                                      && cb.GroupName.ToLower().StartsWith(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0016));
                                }
                            }
                        }
                    }
                }

                // If no group lacks a checked unit, the result is None, whatever wouldBeHidden
                // holds.
                if (showUnregelmaessigkeitenhinweis)
                {
                    if (wouldBeHidden)
                    {
                        return CheckState.Complete;
                    }
                    else
                    {
                        return CheckState.Partial;
                    }
                }
            }

            return CheckState.None;
        }

        /// <summary>
        /// Rebuilds the signature control's open-task list from scratch on each call, adding one
        /// task for each unmet condition. The page counts as finished only when it is available and
        /// no task remains.
        /// </summary>
        public override bool CheckCanBeFinished()
        {
            SignatureControl.ClearOpenTasks();
            CheckState checkState = CalcShowUnregelmaessigkeitenhinweis();
            // An unavailable page or a None state always adds the Text_0014 task.
            if (!this.IsPageAvailable() || checkState == CheckState.None)
            {
                SignatureControl.AddOpenTask(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0014);
            }

            if (this.KonzernDocument.IstOffenlegungspflichtig && !IsIFRS() && checkState == CheckState.Complete)
            {
                SignatureControl.AddOpenTask(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0010);
            }

            // Under IFRS a selective transfer for a non-disclosure document, or a Complete state
            // for a disclosure-required one, adds the Text_0011 task.
            if (IsIFRS())
            {
                if (this.KonzernDocument.IstNichtOffenlegungspflichtig && TransferSelectedCheckBox.IsChecked == true || this.KonzernDocument.IstOffenlegungspflichtig && checkState == CheckState.Complete)
                {
                    SignatureControl.AddOpenTask(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0011);
                }
            }

            // Non-disclosure documents need at least one of the two document options, and option
            // two also needs a non-empty reason text.
            if (this.KonzernDocument.IstNichtOffenlegungspflichtig)
            {
                if (DocumentOptionOneCheckBox.IsChecked != true)
                {
                    if (DocumentOptionTwoCheckBox.IsChecked != true)
                    {
                        SignatureControl.AddOpenTask(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0015);
                    }
                }
                if (DocumentOptionTwoCheckBox.IsChecked == true)
                {
                    if (ResultReasonTextBox.IsEmpty())
                    {
                        SignatureControl.AddOpenTask(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0013);
                    }
                }
            }

            // Each group text box must be filled when its check box is checked and the box is
            // visible. Group07's text is also required when a selective transfer is chosen.
            if (Group04CheckBox.IsChecked == true && Group04TextBox.IsVisible && Group04TextBox.IsEmpty()
                || Group05CheckBox.IsChecked == true && Group05TextBox.IsVisible && Group05TextBox.IsEmpty()
                || Group06OtherCheckBox.IsChecked == true && Group06TextBox.IsVisible && Group06TextBox.IsEmpty()
                || (Group07CheckBox.IsChecked == true || TransferSelectedCheckBox.IsChecked == true) && Group07TextBox.IsVisible && Group07TextBox.IsEmpty())
            {
                SignatureControl.AddOpenTask(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0012);
            }
            // Because && binds tighter than ||, the Group06 clause applies to every document, not
            // only to IDW PS 480 ones.
            if (this.KonzernDocument.IstIdwPs480 && SecondIsaCheckBox.IsChecked == true && Group04TextBox.IsVisible && Group04TextBox.IsEmpty()
                || Group06CheckBox.IsChecked == true && Group06TextBox.IsVisible && Group06TextBox.IsEmpty())
            {
                SignatureControl.AddOpenTask(Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0012);
            }
            return this.IsPageAvailable() && !SignatureControl.HasOpenTasks;
        }

        private void AufdeckungRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            UpdateDisplayIndicator();
        }

        /// <summary>
        /// Starts from the fully hidden transfer area and re-shows parts only when the page is
        /// available and the state is not None. Disclosure-required documents choose their copy
        /// text from the CheckState, and others show the single-source panel.
        /// </summary>
        private void UpdateDisplayIndicator()
        {
            HideTransferControls();
            CheckState checkState = CalcShowUnregelmaessigkeitenhinweis();
            if (this.IsPageAvailable())
            {
                if (checkState != CheckState.None)
                {
                    TransferGroupBox.Visibility = Visibility.Visible;
                    if (this.KonzernDocument.IstOffenlegungspflichtig)
                    {
                        if (checkState == CheckState.Complete)
                        {
                            CopyAllTextBox.Visibility = Visibility.Visible;
                        }
                        else if (checkState == CheckState.Partial)
                        {
                            CopySelectedTextBox.Visibility = Visibility.Visible;
                        }
                    }
                    else
                    {
                        SingleSourcePanel.Visibility = Visibility.Visible;
                    }

                    // The title, document list and hint appear for a full transfer, which is a
                    // Complete state or a checked TransferAllCheckBox. A selective transfer shows
                    // only the detail text block.
                    if (this.KonzernDocument.IstOffenlegungspflichtig && checkState == CheckState.Complete || this.KonzernDocument.IstNichtOffenlegungspflichtig && TransferAllCheckBox.IsChecked == true)
                    {
                        TransferTitleTextBlock.Visibility = Visibility.Visible;
                        CheckedDocumentsListBox.Visibility = Visibility.Visible;
                        TransferHintTextBlock.Visibility = Visibility.Visible;
                    }
                    else if (this.KonzernDocument.IstOffenlegungspflichtig && checkState == CheckState.Partial || this.KonzernDocument.IstNichtOffenlegungspflichtig && TransferSelectedCheckBox.IsChecked == true)
                    {
                        TransferDetailTextBlock.Visibility = Visibility.Visible;
                    }

                    if (this.KonzernDocument.IstOffenlegungspflichtig)
                    {
                        TransferOptionsGroupBox.Visibility = Visibility.Visible;
                    }
                    ResultSummaryControl.Visibility = Visibility.Visible;
                }
            }
            // Runs even when the page is unavailable, so the signature control's enabled state
            // always follows ShowUcCommentText.
            SignatureControl.IsEnabled = ShowUcCommentText();
        }

        private void CopyValue_Click(object sender, RoutedEventArgs e)
        {
            // Disclosure-required documents take the mode from the CheckState. Others take it from
            // the check boxes, where TransferAll wins if both are checked.
            TransferMode transferMode = TransferMode.Undefined;

            if (this.KonzernDocument.IstOffenlegungspflichtig)
            {
                CheckState checkState = CalcShowUnregelmaessigkeitenhinweis();
                if (checkState == CheckState.Complete)
                {
                    transferMode = TransferMode.All;
                }
                else if (checkState == CheckState.Partial)
                {
                    transferMode = TransferMode.Selected;
                }
            }
            else
            {
                if (TransferAllCheckBox.IsChecked == true)
                {
                    transferMode = TransferMode.All;
                }
                else if (TransferSelectedCheckBox.IsChecked == true)
                {
                    transferMode = TransferMode.Selected;
                }
            }

            if (transferMode == TransferMode.All)
            {
                List<DataTransferTarget> targets = new List<DataTransferTarget>();
                StringBuilder detailText = new StringBuilder();

                // Collects the rich text of every group that has a checked visible box with
                // GroupIndexOf 1 or above. Boxes inside a collapsed group report IsVisible false
                // in WPF, so such groups add nothing.
                foreach (SynGroupBox cbGroup in UIHelper.FindLogicalChildren<SynGroupBox>(GroupsPanel))
                {
                    bool isChecked = false;
                    var rbItems = UIHelper.FindLogicalChildren<SynRadioCheckBox>(cbGroup).Where((cb) => cb.IsVisible);
                    if (rbItems.Any((cb) => cb.IsChecked == true && GroupIndexOf(cb) >= 1))
                    {
                        isChecked = true;
                    }

                    if (isChecked)
                    {
                        // Only the first enabled rich text box of a group is read, and empty ones
                        // are skipped.
                        SynRichTextBox test = UIHelper.FindLogicalChildren<SynRichTextBox>(cbGroup).FirstOrDefault((tb) => tb.IsEnabled);
                        if (test != null)
                        {
                            if (!test.IsEmpty())
                            {
                                FlowDocument document = test.Document;
                                TextRange range = new TextRange(document.ContentStart, document.ContentEnd);

                                using (MemoryStream ms = new MemoryStream())
                                {
                                    // Saving the range as XAML keeps its formatting, and each
                                    // group's XAML is appended one after another into a single
                                    // string.
                                    range.Save(ms, DataFormats.Xaml);
                                    string detailTextPiece = Encoding.UTF8.GetString(ms.ToArray());
                                    if (!String.IsNullOrWhiteSpace(detailTextPiece))
                                    {
                                        detailText.Append(detailTextPiece);
                                    }
                                }
                            }
                        }
                    }
                }
                // Only non-disclosure documents get the fallback text LibraryBase_Text_0004 when
                // no group contributed anything.
                if (detailText.Length == 0)
                {
                    if (this.KonzernDocument.IstNichtOffenlegungspflichtig)
                    {
                        detailText.Append(Properties.strings.LibraryBase_Text_0004);
                    }
                }
                if (this.KonzernDocument.IstOffenlegungspflichtig)
                {
                    // Inserted at position 0 after the fallback check, so the prefix also precedes
                    // the fallback or stands alone.
                    detailText.Insert(0, Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0006);
                }
                // Two targets go to the same WpDocument section: one marked as DetailText and one
                // as ResultText that carries the collected text.
                targets.Add((new WpDocumentDataTransferTarget(Properties.strings.WpDocument_6, Properties.strings.WpDocument_291, Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0005) { DataTransferType = DataTransferType.DetailText}));
                targets.Add((new WpDocumentDataTransferTarget(Properties.strings.WpDocument_6, Properties.strings.WpDocument_291, this.KonzernDocument.IstOffenlegungspflichtig ? Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0002 : Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0004) { DataTransferType = DataTransferType.ResultText, DataTransferTargetText = detailText.ToString() }));
                DatentransferWindow datentransferWindow = new DatentransferWindow(DatentransferWindow.TransferSource.Dokumentation, targets);
                // If the user cancels or closes, window_Closing still records and saves the
                // documents ticked in the dialog.
                datentransferWindow.Closing += window_Closing;
                datentransferWindow.FirstPage = this;
                // The previously stored selection is handed to the dialog.
                datentransferWindow.SelectedDocumentIds = this.checkedDocumentGuidsForTransfer;
                bool? result = datentransferWindow.ShowDialog();
                // After a confirmed copy, the checked Ids are stored. The blob is only written
                // when the target value is editable.
                if ((datentransferWindow.LastCopyAnswer != MinoTia.SynMessageBoxResult.Cancel) && (datentransferWindow.LastCopyAnswer != MinoTia.SynMessageBoxResult.Closed))
                {
                    this.checkedDocumentGuidsForTransfer = datentransferWindow.GetCheckedIds();

                    WpDocumentValue documentValue = Result.Find(Properties.strings.DatentransferWindow_Text_0007);
                    if (this.KonzernDocument.StateEditable(documentValue))
                    {
                        using (MemoryStream outFile = new MemoryStream())
                        {
                            // Writes a List<Guid>, the shape that LoadPage and
                            // GuidListSerializationBinder expect.
                            IFormatter formatter = new BinaryFormatter();
                            formatter.Serialize(outFile, this.checkedDocumentGuidsForTransfer);
                            documentValue.ControlValueBlob = outFile.ToArray();
                        }
                    }
                }
            }
            else if (transferMode == TransferMode.Selected)
            {
                List<DataTransferTarget> targets = new List<DataTransferTarget>();
                // The ResultText target carries a fixed resource text that depends on the
                // disclosure status instead of collected group texts.
                targets.Add((new WpDocumentDataTransferTarget(Properties.strings.WpDocument_6, Properties.strings.WpDocument_291, Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0005) { DataTransferType = DataTransferType.DetailText }));
                targets.Add((new WpDocumentDataTransferTarget(Properties.strings.WpDocument_6, Properties.strings.WpDocument_291, Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0004) { DataTransferType = DataTransferType.ResultText, DataTransferTargetText = this.KonzernDocument.IstOffenlegungspflichtig ? Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0008 : Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0009 }));

                // In this branch ShowDialog is not called. LastCopyAnswer is read right after
                // construction, and the window is then closed.
                DatentransferWindow datentransferWindow = new DatentransferWindow(DatentransferWindow.TransferSource.Dokumentation, targets, false);
                if ((datentransferWindow.LastCopyAnswer != MinoTia.SynMessageBoxResult.Cancel) && (datentransferWindow.LastCopyAnswer != MinoTia.SynMessageBoxResult.Closed))
                {
                    datentransferWindow.Close();
                    // A selective transfer clears the stored document selection, both the
                    // displayed names and the Guid list.
                    CheckedDocumentsForTransferNames.Clear();

                    // The list is made non-null so that an empty list, not null, is serialized.
                    if (checkedDocumentGuidsForTransfer != null)
                    {
                        checkedDocumentGuidsForTransfer.Clear();
                    }
                    else
                    {
                        checkedDocumentGuidsForTransfer = new List<Guid>();
                    }

                    WpDocumentValue documentValue = Result.Find(Properties.strings.DatentransferWindow_Text_0007);
                    if (this.KonzernDocument.StateEditable(documentValue))
                    {
                        using (MemoryStream outFile = new MemoryStream())
                        {
                            IFormatter formatter = new BinaryFormatter();
                            formatter.Serialize(outFile, this.checkedDocumentGuidsForTransfer);
                            documentValue.ControlValueBlob = outFile.ToArray();
                        }
                    }
                }
            }

            SignatureControl.IsEnabled = ShowUcCommentText();
        }

        /// <summary>
        /// Restores the persisted selection of documents for transfer. When the blob is null or the
        /// value is not editable, the current in-memory list is left as is.
        /// </summary>
        public override void LoadPage()
        {
            base.LoadPage();
            // Übernahme nach Dokumentationscheckliste/Dokumentationshinweise
            if (this.KonzernDocument.IstOffenlegungspflichtig)
            {
                TransferAllCheckBox.Content = Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0001;
                TransferSelectedCheckBox.Content = Properties.strings.AufdeckungVonUnregelmaessigkeitenPage_Text_0003;
            }

            // Liste übergebener Belege
            CheckedDocumentsForTransferNames.Clear();
            WpDocumentValue documentValue = Result.Find(
                Properties.strings.DatentransferWindow_Text_0007);
            if (this.KonzernDocument.StateEditable(documentValue))
            {
                // default(byte[]) is null, so this only skips a missing blob.
                if (documentValue.ControlValueBlob != default(byte[]))
                {
                    using (MemoryStream inFile = new MemoryStream(documentValue.ControlValueBlob))
                    {
                        // The binder resolves only List<Guid> and Guid, so a blob naming any other
                        // type throws a SerializationException out of LoadPage.
                        IFormatter formatter = new BinaryFormatter { Binder = new GuidListSerializationBinder() };
                        this.checkedDocumentGuidsForTransfer = (List<Guid>)formatter.Deserialize(inFile);
                    }

                    // The Guids are turned into display names through DatentransferWindow, and
                    // that list feeds the bound list box.
                    foreach (String name in DatentransferWindow.GetDocumentNames(this.checkedDocumentGuidsForTransfer))
                    {
                        CheckedDocumentsForTransferNames.Add(name);
                    }
                }
            }
        }

        /// <summary>
        /// Handles only a cancelled or closed dialog, because for a confirmed copy CopyValue_Click
        /// stores the selection itself after ShowDialog returns.
        /// </summary>
        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DatentransferWindow window = sender as DatentransferWindow;
            if (window == null) return;

            if ((window.LastCopyAnswer != MinoTia.SynMessageBoxResult.Cancel) && (window.LastCopyAnswer != MinoTia.SynMessageBoxResult.Closed))
            {
                // Unsubscribing stops a later Closing of the same window from running this handler
                // again.
                window.Closing -= window_Closing;
                return;
            }

            CheckedDocumentsForTransferNames.Clear();
            // Even on cancel the dialog's ticked documents replace the stored list, and SavePage
            // persists them.
            this.checkedDocumentGuidsForTransfer = window.GetCheckedIds();
            foreach (String name in DatentransferWindow.GetDocumentNames(this.checkedDocumentGuidsForTransfer))
            {
                CheckedDocumentsForTransferNames.Add(name);
            }

            this.SavePage();
            window.Closing -= window_Closing;
        }

        /// <summary>
        /// Re-evaluates the comment state through ShowUcCommentText whenever the reason text
        /// changes by key.
        /// </summary>
        private void ResultReason_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ShowUcCommentText();
        }

        /// <summary>
        /// Each group text box re-evaluates the comment state through ShowUcCommentText when it
        /// loses focus.
        /// </summary>
        private void srtbGrp04_LostFocus(object sender, RoutedEventArgs e)
        {
            bool enabled = ShowUcCommentText();
        }

        private void srtbGrp05_LostFocus(object sender, RoutedEventArgs e)
        {
            bool enabled = ShowUcCommentText();
        }

        private void srtbGrp06_LostFocus(object sender, RoutedEventArgs e)
        {
            bool enabled = ShowUcCommentText();
        }
        private void srtbGrp07_LostFocus(object sender, RoutedEventArgs e)
        {
            ShowUcCommentText();
        }

        /// <summary>
        /// Used only in LoadPage to limit deserialization to List&lt;Guid&gt; and its Guid
        /// elements. The assembly name is ignored and only the full type name is compared.
        /// </summary>
        private sealed class GuidListSerializationBinder : SerializationBinder
        {
            public override System.Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(List<Guid>).FullName)
                {
                    return typeof(List<Guid>);
                }
                if (typeName == typeof(Guid).FullName)
                {
                    return typeof(Guid);
                }
                // Any other type name aborts deserialization, and the message carries the rejected
                // name.
                throw new SerializationException(typeName);
            }
        }
    }
}
