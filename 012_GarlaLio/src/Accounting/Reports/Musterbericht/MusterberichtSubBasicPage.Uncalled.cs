// Members of MusterberichtSubBasicPage that nothing calls (no page, main page, XAML or base class),
// moved verbatim from the pieces named in front of each; kept out of the build by the *.Uncalled.cs
// glob. They need names that exist nowhere in this product (InvoicePages, SynGroupBox.Save,
// MusterberichtMainPage.GetTabItem, UnterzeichneterTag, SynRichTextBox.DocWp, ...).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;
using MinoTia.Moveable;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.Freifragen;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage
    {
        /// <summary>
        /// Reports the stored user title for Title2Label of this document, year and context. It
        /// returns false with an empty title when the label is missing, no document or value
        /// exists, or the stored value is empty.
        /// </summary>
        public void PageTitleChangedByUser(out bool changedByUser, out string pageTitle)
        {
            pageTitle = string.Empty;
            changedByUser = false;

            var titleBlock = Title2Label;
            if (titleBlock != null)
            {
                var DocumentPersistenceId = string.Empty;
                using (var db = new WpSoftDatabase(WpSingleton.Instance.CurrentJahresabschluss))
                {
                    var defWpDoc = db.WpDocuments
                        .FirstOrDefault(x =>
                            x.WpDefaultDocumentId == WpDefaultDocument.Id &&
                            x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);
                    if (defWpDoc != null)
                    {
                        var documentValue = db.WpDocumentValues
                            .FirstOrDefault(x =>
                                x.WpDocumentId == defWpDoc.Id &&
                                x.PersistenceId == DocumentPersistenceManager.GetPersistenceId(titleBlock) &&
                                x.ContextId == ContextId);
                        if (documentValue != null)
                            DocumentPersistenceId = documentValue.InputValue;
                    }
                }
                if (!DocumentPersistenceId.IsNullOrEmpty())
                {
                    pageTitle = DocumentPersistenceId;
                    changedByUser = true;
                }
            }
        }

        protected void InitEnabledRTB()
        {
            if (DataContext is InvoicePages.InvoiceModelData)
            {
                // Prevent Exception from being thrown when Group boxes have been generically created (e.g. Mahnstimulierung)
                foreach (SynGroupBox synGroupBox in UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(sgb => sgb.Tag != null))
                {
                    // A group counts as controllable only if one of its options carries a bool
                    // Tag; groups without one get all their text fields disabled.
                    SynRadioCheckBox srcbActive = UIHelper.FindLogicalChildren<SynRadioCheckBox>(synGroupBox).FirstOrDefault(rcb => rcb.Tag is bool);
                    if (srcbActive == null)
                    {
                        IEnumerable<SynRichTextBoxResetable> synRichTextBoxResetable =
                            UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(synGroupBox);
                        if (synRichTextBoxResetable != null)
                        {
                            foreach (SynRichTextBoxResetable synRtb in synRichTextBoxResetable)
                            {
                                synRtb.IsEnabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Liefert die Gruppen der Seite, deren übergeordnete Elemente bis zur Seite hin alle sichtbar sind.
        /// </summary>
        private IEnumerable<SynGroupBox> GetVisibleGroupBoxes()
        {
            // Candidates come from the logical tree and are prefiltered by IsGroupBoxYes; the walk
            // below then drops any group whose ancestor up to this page is not Visible.
            foreach (SynGroupBox groupBox in UIHelper.FindLogicalChildren<SynGroupBox>(this).Where(IsGroupBoxYes))
            {
                bool goUp = true;
                DependencyObject p = LogicalTreeHelper.GetParent(groupBox);
                // Stops at this page or at the tree root, so a page's own visibility never
                // excludes its groups.
                while (goUp && p != null && !(p is MusterberichtSubBasicPage))
                {
                    // Collapsed and Hidden both count as not visible, and non-UIElement ancestors
                    // are skipped without deciding anything.
                    if (p is UIElement element && element.Visibility != Visibility.Visible)
                    {
                        goUp = false;
                    }

                    p = LogicalTreeHelper.GetParent(p);
                }

                if (goUp)
                {
                    yield return groupBox;
                }
            }
        }
        // Falsch sind jene OPs deren Frames noch nicht geladen sind (muss auf true gesetzt werden)
        public virtual bool IsValidFrame(Frame frame) => frame != null && (frame.FindOPParent() != null);

        private IEnumerable<SynGroupBox> EnumerateGroupBoxes() => UIHelper.FindLogicalChildren<SynGroupBox>(this).WhereNotNull();
        /// <summary>
        /// False when the page has no group boxes or none of them print.
        /// </summary>
        public virtual bool GetHasTitleNumber() => EnumerateGroupBoxes().Any(IsQuestionPrinted);

        internal void ApplyRichTextBoxState(SynRichTextBoxResetable richTextBox, bool acceptsReturn)
        {
            richTextBox.AcceptsReturn = acceptsReturn;
            // Only the state that accepts returns resets the document; turning returns off keeps
            // the current content.
            if (richTextBox.IsResettable() && acceptsReturn)
            {
                richTextBox.DocWp();
            }
        }

        public void SaveWpSettingFromSynGroupBox(SynGroupBox synGroupBox, string wpSetting)
        {
            // Only borders holding exactly two radio boxes are treated as a yes/no pair; other
            // borders are skipped.
            foreach (var border in synGroupBox.FindLogicalChildren<Border>())
            {
                var synRadioCheckBoxs = MinoTia.UIHelper.FindChildren<SynRadioCheckBox>(border).ToList();
                if (synRadioCheckBoxs.Count == 2)
                {
                    // The box whose name ends with Char91 stands for yes and the bold box for no;
                    // checking yes first means yes wins if both appear checked.
                    var recordedSetting = synRadioCheckBoxs.FirstOrDefault(srcb => srcb.Name.EndsWith(Mix.Constants.Char91));
                    var checkedSetting = synRadioCheckBoxs.FirstOrDefault(srcb => srcb.FontWeight == FontWeights.Bold);
                    if (recordedSetting != null && checkedSetting != null)
                    {
                        if (recordedSetting.IsChecked())
                        {
                            this.Dox().WpSetting(wpSetting, true);
                        }
                        else if (checkedSetting.IsChecked())
                        {
                            this.Dox().WpSetting(wpSetting, false);
                        }
                        else
                        {
                            // With neither box checked the stored value is replaced by an empty
                            // JSON object, so the setting reads as unset rather than false.
                            this.Dox().FindKeyValuePair(DomainType.FbKeyValuePair, wpSetting, string.Empty).ValueAsJObject(new JObject());
                        }
                    }
                }
            }
        }

        public void ApplyWpSettingToSynGroupBox(SynGroupBox synGroupBox, string wpSetting)
        {
            this.ApplyWpSettingToSynGroupBox(synGroupBox, wpSetting, null);
        }

        /// <summary>
        /// Applies the bool to the given synGroupBox.
        /// </summary>
        /// <param name="synGroupBox">The synGroupBox.</param>
        /// <param name="checkBoxValue">Value of the checkbox.</param>
        /// <param name="borderPreviewMouseDown">The border preview mouse down.</param>
        public void ApplyBoolToSynGroupBox(SynGroupBox synGroupBox, bool? checkBoxValue, MouseButtonEventHandler borderPreviewMouseDown)
        {
            if (synGroupBox != null)
            {
                // A null value leaves the group box untouched, so an unset setting shows no
                // selection.
                if (checkBoxValue.HasValue)
                {
                    // Save on the group box runs at most once, after all pairs are processed, and
                    // only if some box was actually changed.
                    var onSave = false;
                    foreach (var border in synGroupBox.FindLogicalChildren<Border>())
                    {
                        var srcbs = MinoTia.UIHelper.FindChildren<SynRadioCheckBox>(border).ToList();
                        if (srcbs.Count == 2)
                        {
                            var srcbSetting = srcbs.FirstOrDefault(srcbI => srcbI.Name.EndsWith(Mix.Constants.Char91));
                            var srcbValue = srcbs.FirstOrDefault(srcbI => srcbI.FontWeight == FontWeights.Bold);
                            if ((srcbSetting != null) && (srcbValue != null))
                            {
                                if (borderPreviewMouseDown != null)
                                {
                                    // The handler is attached each time this runs, so repeated
                                    // calls with the same handler add it again.
                                    border.PreviewMouseDown += borderPreviewMouseDown;
                                }
                                // A box is only forced when it is not already checked, which
                                // avoids needless saves on unchanged values.
                                if ((bool)checkBoxValue && !srcbSetting.IsChecked())
                                {
                                    srcbSetting.ForceSetIsChecked(true);
                                    // The box name is passed as the setting key, so the stored
                                    // setting is named after the checked box, not after any
                                    // outside key.
                                    this.SaveWpSettingFromSynGroupBox(synGroupBox, srcbSetting.Name);
                                    onSave = true;
                                }
                                else if (!(bool)checkBoxValue && !srcbValue.IsChecked())
                                {
                                    srcbValue.ForceSetIsChecked(true);
                                    this.SaveWpSettingFromSynGroupBox(synGroupBox, srcbValue.Name);
                                    onSave = true;
                                }
                            }
                        }
                    }
                    if (onSave)
                    {
                        synGroupBox.Save();
                    }
                }
            }
        }

        public void ApplyWpSettingToSynGroupBox(SynGroupBox synGroupBox, string wpSetting, MouseButtonEventHandler borderPreviewMouseDown)
        {
            if (synGroupBox != null)
            {
                // A null or empty setting name, or a missing document, leaves the group box
                // unchanged.
                if (!wpSetting.IsNullOrEmpty())
                {
                    if (this.Dox() != null)
                    {
                        var isWpSetting = this.Dox().IsWpSetting(wpSetting);
                        this.ApplyBoolToSynGroupBox(synGroupBox, isWpSetting, borderPreviewMouseDown);
                    }
                }
            }
        }

        /// <summary>
        /// sets the freifragen to the printtype full if the checkbox is filled
        /// and sets the printtype not printed if the checkbox isn't filled.
        /// </summary>
        public void SetPrintTypesOfFreifragen()
        {
            var allSynGroupBoxesOfFreifragen = this.FindLogicalChildren<SynGroupBox>().Where(sgb => sgb.Tag != null && sgb.Tag.ToString().StartsWith(Mix.Constants.IsFreifrage, StringComparison.Ordinal));
            foreach (var synGroupBox in allSynGroupBoxesOfFreifragen)
            {
                var borderToSetPrintType = synGroupBox.FindLogicalChildren<Border>().FirstOrDefault(b => b.Tag != null && b.Tag.ToString().IsEqualTo(Mix.Constants.IsFreifrageBorder));
                if (borderToSetPrintType != null)
                {
                    var synRadioCheckBoxTextForPrintTypeSelector = synGroupBox.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(scb => scb.Name != null && scb.Name.IsEqualTo("SynRadioCheckBoxTextForPrintTypeSelector"));
                    // Free questions have only two outcomes: full print when the selector text
                    // contains Value11, otherwise not printed, including when no selector exists.
                    if ((synRadioCheckBoxTextForPrintTypeSelector == null) || !(synRadioCheckBoxTextForPrintTypeSelector.Content.ToString().Contains(Mix.Constants.Value11, StringComparison.Ordinal)))
                    {
                        borderToSetPrintType.Tag = PrintType.NotPrinted;
                    }
                    else
                    {
                        borderToSetPrintType.Tag = PrintType.FullPrinted;
                    }
                }
            }
        }

        public TabItem ParentTabItem
        {
            // Null unless the main page is a MusterberichtMainPage.
            get { return (MainPage as MusterberichtMainPage)?.GetTabItem(this); }
        }

        public TextBlock GetSubPageTitle()
        {
            // The trailing "?? null" has no effect; the result is null when no header TextBlock
            // carries the tag.
            return UIHelper.FindLogicalChildren<TextBlock>(GetPageHeader()).Where(r => r.Tag?.ToString() == UnterzeichneterTag)?.FirstOrDefault() ?? null;
        }

        public void InitPageTitle(ICommand contextMenuCommand, string defaultTitle)
        {
            var title = (TextBlock)this.FindByName("ApplicationHelpLabel");

            bool fragenmusterbericht;
            string titleFromStackerFrage;
            // When the page counts as a tab page, its title comes from the question stack and is
            // shown in the window, the label and the meta info.
            isTabPage(out fragenmusterbericht, out titleFromStackerFrage);

            if (fragenmusterbericht)
            {
                if (this.UIParentWindow() != null)
                    this.UIParentWindow().Title = titleFromStackerFrage;

                title.Text = titleFromStackerFrage;
                FreifragenMusterberichtMetaInfo = titleFromStackerFrage;
            }

            // A non-empty label text overrides the meta info, including text that was already
            // there before this call.
            if (!String.IsNullOrEmpty(title.Text))
                FreifragenMusterberichtMetaInfo = title.Text;

            // The window title is set again here, so the printable title replaces the one set
            // above.
            if (this.UIParentWindow() != null)
                this.UIParentWindow().Title = this.PrintableTitle();

            if (string.IsNullOrEmpty(title.Text))
                title.Text = defaultTitle;

            var printableGrid = this.FindByName("ToPrint") as Grid;
            // A new menu replaces any context menu the printable area already had.
            printableGrid.ContextMenu = new ContextMenu();

            // Bemerkungen hinzufuegen
            var menuItemFragen = new MenuItem();
            menuItemFragen.Header = "AddBemerkungen";
            menuItemFragen.Command = contextMenuCommand;
            printableGrid.ContextMenu.Items.Add(menuItemFragen);
        }
        [Serializable]
        internal sealed partial class DelegateCache
        {
            public static Func<Grid, bool> GridVisibilityCheck;
            public static Func<TextBlock, bool> TextBlockEnabledCheck;
            public static Func<TextBlock, bool> TextBlockLabelCheck;
            public static Func<SynRadioCheckBox, bool> RadioCheckedCheck;
            public static Func<MoveableRegion, bool> RegionActiveCheck;
            public static Func<MoveableRegion, bool> RegionEnabledCheck;
            public static Func<SynGroupBox, bool> GroupBoxVisibleCheck;
            public static Func<SynRichTextBox, bool> RichTextFilledCheck;
            public static Func<Border, bool> BorderVisibleCheck;
            public static Func<SynRichTextBoxResetable, bool> ResetableTextFilledCheck;
            public static Func<MusterberichtJaNeinQT, MoveableRegion> AnswerRegionSelector;
            public static Func<MusterberichtJaNeinQT, bool> AnswerIsYesCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionOneCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionTwoCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionThreeCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionFourCheck;
            public static Func<SynGroupBox, bool> GroupBoxSelectedCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionFiveCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionSixCheck;
            public static Func<SynGroupBox, bool> GroupBoxMarkedCheck;
            public static Func<SynGroupBox, bool> GroupBoxEnabledCheck;
            public static Func<TextBlock, bool> TextBlockTextCheck;
            public static Func<TextBlock, bool> TextBlockHeaderCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionSevenCheck;
            public static Func<TextBlock, bool> TextBlockNoteCheck;
            public static Func<SynGroupBox, bool> GroupBoxRequiredCheck;
            public static Func<Border, bool> BorderActiveCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionEightCheck;
            public static Func<SynGroupBox, bool> GroupBoxCheckedCheck;
            public static Func<Border, bool> BorderSelectedCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionNineCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionTenCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionElevenCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionTwelveCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionThirteenCheck;

            public static readonly DelegateCache SharedInstance = new DelegateCache();

            internal bool IsGridTagged(Grid grid)
            {
                return grid.Name == "GridTag";
            }

            internal bool IsTextBlockTagged(TextBlock textBlock)
            {
                return textBlock.Name == "TextBlockTag";
            }

            internal bool IsTextBlockMarked(TextBlock textBlock)
            {
                return textBlock.Name == "TextBlockMark";
            }

            internal bool IsRadioOptionValid(SynRadioCheckBox radioCheckBox)
            {
                // A box with no group name never matches, even if the current group name is also
                // empty.
                return !string.IsNullOrEmpty(radioCheckBox.GroupName)
                    && string.Equals(radioCheckBox.GroupName, MbCommon.CurrentGroupName, StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsRegionTagged(MoveableRegion region)
            {
                return region.Name == "RegionTag";
            }

            internal bool IsRegionVisible(MoveableRegion region)
            {
                return region.IsVisible;
            }

            internal bool HasGroupBoxContent(SynGroupBox groupBox)
            {
                return groupBox.Title != null && groupBox.Title.Length > 0;
            }

            internal bool IsRichTextTagged(SynRichTextBox richTextBox)
            {
                return richTextBox.Name == "RichTextTag";
            }

            internal bool IsBorderTagged(Border border)
            {
                return border.Name == "BorderTag";
            }

            internal bool IsResetableTextTagged(SynRichTextBoxResetable richTextBox)
            {
                return richTextBox.Name == "ResetableTextTag";
            }

            internal MoveableRegion GetAnswerRegion(MusterberichtJaNeinQT question)
            {
                return question.Region;
            }

            internal bool IsAnswerYes(MusterberichtJaNeinQT question)
            {
                return JaNeinHelper.GetAnswer(question) == JaNeinAnswer.Ja;
            }

            internal bool IsRadioOptionSelected(SynRadioCheckBox radioCheckBox)
            {
                // Here the group is compared with the fixed text "GroupName", not with the current
                // group.
                return radioCheckBox.IsChecked
                    && !string.IsNullOrEmpty(radioCheckBox.GroupName)
                    && string.Equals(radioCheckBox.GroupName, "GroupName", StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsRadioEnabled(SynRadioCheckBox radioCheckBox)
            {
                return radioCheckBox.IsChecked;
            }

            internal bool IsRadioNamedOption(SynRadioCheckBox radioCheckBox)
            {
                return string.Equals(radioCheckBox.GroupName, MbCommon.CurrentGroupName, StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsGroupBoxSelected(SynGroupBox groupBox)
            {
                // The match is case-sensitive, and Name must not be null.
                return groupBox.Name.StartsWith("GroupBoxPrefix")
                    && !groupBox.Name.Contains("GroupBoxExclude");
            }

            internal bool IsRadioOptionActive(SynRadioCheckBox radioCheckBox)
            {
                // The box must be checked and belong either to the fixed group "GroupName" or to
                // the current group.
                return radioCheckBox.IsChecked
                    && (string.Equals(radioCheckBox.GroupName, "GroupName", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(radioCheckBox.GroupName, MbCommon.CurrentGroupName, StringComparison.OrdinalIgnoreCase));
            }

            internal bool IsRadioOptionVisible(SynRadioCheckBox radioCheckBox)
            {
                return radioCheckBox.IsChecked;
            }

            internal bool IsGroupBoxYes(SynGroupBox groupBox)
            {
                return JaNeinHelper.GetAnswer(groupBox) == JaNeinAnswer.Ja;
            }

            internal bool IsGroupBoxFlagged(SynGroupBox groupBox)
            {
                // Both conditions must hold: a checked but disabled box does not count.
                return groupBox.IsEnabled && groupBox.IsChecked;
            }

            internal bool IsTextBlockYes(TextBlock textBlock)
            {
                return textBlock.Name.StartsWith("TextBlockPrefix")
                    && JaNeinHelper.GetAnswer(textBlock) == JaNeinAnswer.Ja;
            }
        }
    }
}
