using Button = System.Windows.Controls.Button;
using Cyterix.Wpf.Controls;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents;
using GarlaLio.Extensions;
using GarlaLio.Helpers;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.Models;
using GarlaLio.Reports;
using GarlaLio.Services;
using GarlaLio.Windows;
using GarlaLio.WpSettings;
using LinqToDB;
using MinoTia;
using Newtonsoft.Json;
using ShareHolder = GarlaLio.Models.Entities.ShareHolder;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using System;
using log4net;

namespace GarlaLio.Accounting.Documents
{
    // Members of GrundsatzfragenPage kept out of the build, moved here verbatim from the file named
    // above each block. Four are handlers that the first commit's saved generated code
    // (GrundsatzfragenPage.g.cs, kept out) hooks to the page's elements (WatchAttachments_OnValueChanged,
    // CheckFileName_OnPreviewMouseDown, Rumpfgeschaeft_OnSelectedDateChanged, CbRumpfgeschaeft_OnMouseDown);
    // nothing live calls the others. They need names that exist nowhere: NotariatEnum, WpGrundsatzString,
    // SaveHuDateTime, ViewModelContext, Setting/SettingScope, ShareHolderDataGrid, texts of L,
    // UIHelper.Right, FindObjectByName, MakeDirty, UpdateAmountForShareHolders,
    // TextRes, WpDocumentsTypes, GrundsatzfragenBlatt_Update, EmailHelper, WpApplication,
    // _DocumentModel, SynRadioCheckBox.CustomValue, TypeSelector.Key and others.
    public partial class GrundsatzfragenPage
    {
        // from GrundsatzfragenPage.Handlers.xaml.cs
        void AddShareHolder(bool first)
        {
            // Percentage starts null rather than 0 so the amount update treats the new holder as
            // not yet entered.
            ShareHolder sh = new ShareHolder { Percentage = null };
            if (first)
            {
                sh.ShareholderType = ShareholderType.Geschaeftsfuehrer;
                // Positions are 1-based and follow the current item count, so with 3 entries the
                // new one gets position 4; removals do not renumber existing entries.
                sh.Position = GeschaeftsfuehrerItems.Count + 1;
                FirstShareHolders.Add(sh);
            }
            else
            {
                sh.ShareholderType = ShareholderType.Gesellschafter;
                sh.Position = GesellschafterItems.Count + 1;
                SecondShareHolders.Add(sh);
            }
            UpdateAmountForShareHolders();
        }

        private void AddShareHolder_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                if (button.Tag != null)
                {
                    // Tag must be a boxed int; a Tag of another type makes this cast throw. Tag 1
                    // adds to the first list, any other value to the second.
                    int tag = (int)button.Tag;
                    AddShareHolder(tag == 1 ? true : false);
                }
            }
        }

        private void RemoveShareHolder_Click(object sender, RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                if (button.Tag != null)
                {
                    // Tag 2 selects the second list; every other value, including 1, falls back to
                    // the first list.
                    int tag = (int)button.Tag;
                    ObservableCollection<ShareHolder> items = null;
                    if (tag == 2)
                    {
                        items = SecondShareHolders;
                    }
                    else
                    {
                        items = FirstShareHolders;
                    }

                    var frameworkElement = sender as FrameworkElement;
                    if (frameworkElement != null)
                    {
                        var datacontext = frameworkElement.DataContext as ShareHolder;
                        if (datacontext != null)
                        {
                            var result = SynMessageBox.Show(L.GetString("DELETE_THIS_SHARE_HOLDER", datacontext.Name), L.GetString("DELETE_SHARE_HOLDER_TITLE"), SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
                            if (result == SynMessageBoxResult.Yes)
                            {
                                items.Remove(datacontext);
                                // The removed holder must leave the collection before both
                                // recalculations so they see the shortened list.
                                RecalculateUnderestimatedAmount();
                                UpdateAmountForShareHolders();
                            }
                        }
                    }
                }
            }
        }

        private void ShareHolder_LostFocus(object sender, RoutedEventArgs e)
        {
            RecalculateUnderestimatedAmount();
            DocumentSignature.SetDataCollection(GetAcAccountingData());
        }

        private void WatchAttachments_OnValueChanged(object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox cb = sender as SynRadioCheckBox;
            if (cb != null)
            {
                // check if abrechnung ok
                if ((cb.Name.Equals("cbShareholderAbrechnung") || cb.Name.Equals("cbAbrechnung")) && (!CheckBox160.IsReadOnly && CheckBox160.IsChecked)
                    || cb.Name.Equals("cbShareholderAusbildungUndBilanz") && !AlternativeCheckBox.IsReadOnly && AlternativeCheckBox.IsChecked)
                {
                    var result = SynMessageBox.Show(L.cbExpenseStatementWithoutFormalExaminationReport, L.SelectButtonOption, SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                }
                else
                {
                    var optionTitle = string.Empty;
                    bool hasCheckedChilds = false;
                    string cbText = cb.Content.ToString();
                    StackPanel parent = VisualTreeHelper.GetParent(cb) as StackPanel;
                    if (parent != null)
                    {
                        // Only the first checked sibling in the same StackPanel is inspected; a
                        // parent that is not a StackPanel skips the check entirely.
                        var item = UIHelper.FindLogicalChildren<SynRadioCheckBox>(parent).FirstOrDefault(x => x.IsChecked == true);

                        if (item != null)
                        {
                            optionTitle = item.Content.ToString();
                            hasCheckedChilds = IsAffirmative(optionTitle);
                        }
                    }
                    if (hasCheckedChilds)
                    {
                        // The confirmation appears only when another affirmative option is already
                        // checked, not when the clicked box is the checked one; answering No
                        // unchecks the clicked box.
                        if (!optionTitle.Equals(cbText))
                        {
                            var result = SynMessageBox.Show(L.CheckFileNameOptionalInfo, L.CheckFileNameOptionalInfoTitle, SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Information);
                            if (result == SynMessageBoxResult.No)
                            {
                                cb.IsChecked = false;
                            }
                        }
                    }
                }
                UpdateAmountForShareHolders();
                MakeDirty();
            }

        }

        /// <summary>
        /// True only for text that parses as an integer from 1 to 5, so "3" is affirmative while
        /// "6", "0", "abc", null or empty are not.
        /// </summary>
        private bool IsAffirmative(string text)
        {
            bool affirmative = false;
            int value = 0;
            if (!string.IsNullOrEmpty(text))
            {
                if (int.TryParse(text, out value))
                {
                    if (value == 1 || value == 2 || value == 3 || value == 4 || value == 5)
                    {
                        affirmative = true;
                    }
                }
            }
            return affirmative;
        }

        private void CheckFileName_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox s = sender as SynRadioCheckBox;
            if (s != null)
            {
                if (!GeneralHelper.IsNull(s.Name))
                {
                    // The last 16 characters of the checkbox name select the text box "tb" plus
                    // that suffix, so names must keep that pairing for the check to find its
                    // field.
                    string right = UIHelper.Right(s.Name, 16);
                    if (!GeneralHelper.IsNull(right))
                    {
                        var tb = UIHelper.FindObjectByName(this, "tb" + right) as TextBox;
                        if (tb != null && GeneralHelper.IsNull(tb.Text))
                        {
                            SynMessageBox.Show("Für Excel-Dateien bitte unbedingt den Dateityp angeben!", "Dateiname unvollständig!", SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                            // Marking the preview event handled stops the click, so the box cannot
                            // be checked while the paired file name is empty.
                            e.Handled = true;
                        }
                    }
                }
            }
        }

        // from a piece of GrundsatzfragenPage that held only these (dropped once empty)
        private void PresetButton_OnPresetClicked(object sender, System.EventArgs e)
        {
            // Nothing is loaded or changed unless the user answers Yes.
            var result = SynMessageBox.ShowMB(TextRes.PresetFrage, TextRes.Attention, SynMessageBoxButtons.YesNo, SynMessageBoxIcons.Question);
            if (result == SynMessageBoxResult.Yes)
            {
                var firmaId = this.QueryLinkedId<WpFirma>();
                if (firmaId != null)
                {
                    var db = new WpSoftDatabase(SettingsViewModel.ConnectionString);
                    try
                    {
                        // The stored document is looked up by the firm id, so a missing row gives
                        // null and the page is built from the default template alone.
                        var document = db.GetTable<WpDocument>().FirstOrDefault(x => x.Id == firmaId.Value);
                        var defdoc = db.GetTable<WpDefaultDocument>().FirstOrDefault(x => x.Id == this.WpDefaultDocument.Id);

                        // A fresh page built from the stored document and its default template
                        // supplies the preset values; it is read only as a source and never shown.
                        var page = WpDocumentsTypes.DocumentForPage(document, defdoc, typeof(GrundsatzfragenPage)) as GrundsatzfragenPage;
                        page.FirmaId = firmaId;
                        page.Title = this.Title;
                        // Only sections with an empty Id are matched; sections carrying an Id are
                        // skipped on both pages.
                        IList<SynGroupBox> groupBoxes = page.FindLogicalChildren<SynGroupBox>().Where(gb => gb.Id.IsEmpty()).ToList();
                        IList<SynGroupBox> groupBoxesDest = this.FindLogicalChildren<SynGroupBox>().Where(gb => gb.Id.IsEmpty()).ToList();
                        foreach (var groupBox in groupBoxes)
                        {
                            SynGroupBox gbox = null;
                            var radioChecks = groupBox.FindLogicalChildren<SynRadioCheckBox>().Where(rcb => rcb.GroupName != null);
                            var textboxes = groupBox.FindLogicalChildren<System.Windows.Controls.TextBox>().Where(tb => tb.Name != null);
                            var combos = groupBox.FindLogicalChildren<System.Windows.Controls.ComboBox>().Where(cb => cb.Name != null);
                            var printMarginEditors = groupBox.FindLogicalChildren<PrintMarginEditor>().Where(pme => pme.Name != null);
                            var textStyleEditors = groupBox.FindLogicalChildren<TextStyleEditor>().Where(tse => tse.Name != null).ToList();

                            var objRadioChecks = new List<SynRadioCheckBox>();
                            var objTextBoxes = new List<TextBox>();
                            var objCombos = new List<ComboBox>();
                            var objPrintMargins = new List<PrintMarginEditor>();
                            var objTextStyles = new List<TextStyleEditor>();

                            foreach (var radioCheck in radioChecks)
                            {
                                // The destination section is chosen once, from the first control
                                // that has a match; later controls are assumed to live in that
                                // same section and are only collected.
                                if (gbox is null)
                                    gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<SynRadioCheckBox>().Any(rcb => rcb.GroupName == radioCheck.GroupName && rcb.Value == radioCheck.Value));
                                objRadioChecks.Add(radioCheck);
                            }

                            foreach (var tse in textStyleEditors)
                            {
                                if (gbox is null)
                                    gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<TextStyleEditor>().Any(t => t.Name == tse.Name));
                                objTextStyles.Add(tse);
                            }

                            // When the section holds a text style editor, its loose text boxes,
                            // combos and margin editors are not copied; only radio checks and text
                            // styles carry over.
                            if (textStyleEditors.Count == 0)
                            {
                                foreach (var textbox in textboxes)
                                {
                                    if (gbox is null)
                                        gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<TextBox>().Any(tb => tb.Name == textbox.Name));
                                    objTextBoxes.Add(textbox);
                                }

                                foreach (var combo in combos)
                                {
                                    var parent = UIHelper.TryFindLogicalParent<TextStyleEditor>(combo);
                                    // special case: combos owned by a TextStyleEditor are not handled here
                                    if (parent is not null)
                                        continue;
                                    if (gbox is null)
                                        gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<ComboBox>().Any(cb => cb.Name == combo.Name));
                                    objCombos.Add(combo);
                                }

                                foreach (var pme in printMarginEditors)
                                {
                                    if (gbox is null)
                                        gbox = groupBoxesDest.FirstOrDefault(gb => gb.FindLogicalChildren<PrintMarginEditor>().Any(p => p.Name == pme.Name));
                                    objPrintMargins.Add(pme);
                                }
                            }

                            // A section with no matching destination is skipped silently, so a
                            // renamed control on either page drops that section's preset.
                            if (gbox is not null)
                            {
                                foreach (var rChecks in objRadioChecks)
                                {
                                    // Radio checks pair by group name plus value, since one group
                                    // holds several boxes that differ only by value.
                                    var replace = gbox.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(rcb =>
                                        rcb.GroupName.IsUndefined() == false
                                        && rcb.GroupName == rChecks.GroupName
                                        && rcb.Value == rChecks.Value);
                                    if (replace is not null)
                                    {
                                        // Setting IsChecked only when it differs avoids raising
                                        // change events for boxes that already agree.
                                        if (replace.IsChecked != rChecks.IsChecked)
                                        {
                                            replace.IsChecked = rChecks.IsChecked;
                                        }
                                    }
                                }

                                foreach (var objTextBox in objTextBoxes)
                                {
                                    var replace = gbox.FindLogicalChildren<TextBox>().FirstOrDefault(tb =>
                                        tb.Name.IsUndefined() == false
                                        && tb.Name == objTextBox.Name);
                                    if (replace is not null)
                                    {
                                        if (replace.Text != objTextBox.Text)
                                        {
                                            replace.Text = objTextBox.Text;
                                        }
                                    }
                                }

                                foreach (var objCombo in objCombos)
                                {
                                    var replace = gbox.FindLogicalChildren<ComboBox>().FirstOrDefault(cb =>
                                        cb.Name.IsUndefined() == false
                                        && cb.Name == objCombo.Name);
                                    if (replace is not null)
                                    {
                                        // Combos are matched by name and copied through Text, so
                                        // an entry absent from the destination's items may not
                                        // select anything.
                                        if (replace.Text != objCombo.Text)
                                        {
                                            replace.Text = objCombo.Text;
                                        }
                                    }
                                }

                                foreach (var pme in objPrintMargins)
                                {
                                    var replace = gbox.FindLogicalChildren<PrintMarginEditor>().FirstOrDefault(p =>
                                        p.Name.IsUndefined() == false
                                        && p.Name == pme.Name);
                                    if (replace is not null)
                                    {
                                        if (replace.PrintMargin != pme.PrintMargin)
                                        {
                                            replace.PrintMargin = pme.PrintMargin;
                                        }
                                    }
                                }

                                foreach (var tse in objTextStyles)
                                {
                                    var replace = gbox.FindLogicalChildren<TextStyleEditor>().FirstOrDefault(t => t.Name.IsUndefined() == false
                                        && t.Name == tse.Name);
                                    if (replace is not null)
                                    {
                                        // Text styles are assigned without comparison, so every
                                        // matched editor is rewritten even when unchanged.
                                        replace.TextStyle = tse.TextStyle;
                                    }
                                }
                                // Raised once per copied section, after all its controls were
                                // updated.
                                gbox.FireDataChanged();
                            }
                        }
                        // Raised after all sections are copied, still inside the try so the
                        // connection stays open until saving handlers return.
                        this.DocumentSaved(this, System.EventArgs.Empty);
                    }
                    finally
                    {
                        // The connection is released here even when building or copying throws.
                        db.Dispose();
                    }
                }
                // Runs for any confirmed reset, including when no firm id is linked and nothing
                // was copied.
                this.OnDataChanged();
            }
        }

        // from GrundsatzfragenPage.RadioSelection.xaml.cs
        private void Rumpfgeschaeft_OnSelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            GrundsatzfragenBlatt_Update();

            if (IsInited)
            {
                DocumentSignature.IdentifySigner (this);
                GroupBox5.UpdateLayout();
                GroupBox6.UpdateLayout();
                IsDirty = true;
            }
        }

        private void CbRumpfgeschaeft_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            SynRadioCheckBox? checkbox = sender as SynRadioCheckBox;

            // This branch runs only while the page is not loaded yet; once it is loaded, the
            // mouse-down always clears CheckBox1 instead.
            if (!IsLoaded)
            {
                if (checkbox != null)
                {
                    // Compares the checkbox Tag with the company's Rechtsform by reference,
                    // because both are typed as object here; when there is no company, the
                    // comparison is against null.
                    if (checkbox.Tag == GetFirma()?.Rechtsform)
                    {
                        // The casts throw if either checkbox is in the indeterminate (null) state.
                        if (!(bool)CheckBox1.IsChecked! && !(bool)CheckBox2.IsChecked!)
                        {
                            // The message box result is not read, so the checkbox is cleared
                            // whatever the user answers.
                            SynMessageBox.Show ("Wollen Sie die Voreinstellungen für", "Neugründung löschen?", WpApplication.Current, SynMessageBoxIcons.Question);

                            checkbox.IsChecked = false;
                            GrundsatzfragenBlatt_Update();
                            return;
                        }
                    }
                }
            }

            if (IsLoaded)
            {
                CheckBox1.IsChecked = false;
            }

            // CheckBox13 and CheckBox16 behave as a pair: ticking one clears the other.
            if (checkbox == CheckBox13)
            {
                CheckBox16.IsChecked = false;
                GroupBox6.UpdateLayout();
            }
            else if (checkbox == CheckBox15)
            {
                CheckBox14.IsChecked = false;
                GroupBox5.UpdateLayout();
                CheckBox12.IsChecked = false;
            }

            // Runs on every path except the early return, which has already refreshed the sheet.
            GrundsatzfragenBlatt_Update();
        }

        private void cbNeueGrundsaetze_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            DocumentSignature.IdentifySigner (this);
            UpdateControlVisibility();
            // Marked handled so the value change does not bubble up to handlers on parent
            // elements.
            e.Handled = true;
        }

        private void cbBisherigeGrundsaetze_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            DocumentSignature.IdentifySigner (this);
            UpdateControlVisibility();
            // Marked handled so the value change does not bubble up to handlers on parent
            // elements.
            e.Handled = true;
        }

        /// <summary>
        /// Öffnet eine OpenFileDialogbox und speichert den Namen der ausgewählten Datei in das Setting, dessen Id im Tag des Buttons steht
        /// </summary>
        private void AddButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Button? button = sender as Button;
            string? id = StringConsts.STRING_EMPTY;

            if (button != null)
            {
                // A Tag that is not a string gives null, so a button without a string Tag does
                // nothing.
                id = button.Tag as string;
            }

            if (id.IsNotNullOrEmptyOrWhiteSpace())
            {
                Microsoft.Win32.OpenFileDialog fileDialog = new Microsoft.Win32.OpenFileDialog();

                // Reports sind Word-Docs
                fileDialog.Filter = "Dokumente (.docx)|*.docx";

                var dialogResult = fileDialog.ShowDialog();

                if (dialogResult == true)
                {
                    WpSettingsManager wpSettings = WpSettingsManager.CreateDefaultSettings();

                    // The setting id is the Tag with the "cb" text taken out; for example, "cb12"
                    // becomes "12". Convert.ToInt32 below throws if anything left over is not a
                    // number.
                    string intId = id!.RemoveStringContent("cb");

                    // The update runs only when the call returns a WpSetting.
                    if (wpSettings.CreateSettingIfNotExists (intId, id) is WpSetting setting)
                    {
                        wpSettings.Update (this, setting.Id, Convert.ToInt32 (intId), fileDialog.FileName);
                    }

                    DocumentSignature.IdentifySigner (this);
                }

                // Set whenever the Tag holds an id, even if the dialog was cancelled.
                IsDirty = true;
            }
        }

        /// <summary>
        /// Öffnet den Report
        /// </summary>
        private void OpenButton_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Button? button = sender as Button;
            string? id = StringConsts.STRING_EMPTY;

            if (button != null)
            {
                id = button.Tag as string;
            }

            // The id can be null or empty here, because unlike the add button this handler does
            // not check it before asking for the document.
            WpDocument? document = WpSettingsManager.CreateDefaultSettings().GetDocument(id);

            if (document != null)
            {
                // Nothing happens when no document is stored for the id.
                EmailHelper.GetModuleForDocument (WpApplication.Current).LoadFile (document);
            }
        }

        // from GrundsatzfragenPage.CheckBoxHelpers.xaml.cs
        [Serializable]
        internal sealed class CharText
        {
            public static Func<SynRadioCheckBox, bool> IsCheckBoxEnabledFilter;
            public static Func<FontFamily, string> FontFamilyNameSelector;
            public static Func<SynGroupBox, bool> GroupBoxEnabledFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxVisibleFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxReadOnlyFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxFocusableFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxHittableFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxEditableFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxSelectedFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxCheckedFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxActiveFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxPresentFilter;
            public static Func<TypeSelector, bool> TypeSelectorFilter;
            public static Func<SynGroupBox, bool> GroupBoxActiveFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxCheckedStateFilter;
            public static Func<GarlaLio.Models.Entities.Jahresabschluss, bool> JahresabschlussFilter;
            public static Func<SynGroupBox, bool> GroupBoxVisibleFilter;
            public static Func<SynGroupBox, bool> GroupBoxSelectedFilter;
            public static Func<SynRadioCheckBox, bool> CheckBoxNamedFilter;
            public static Func<TextBox, bool> TextBoxFilter;
            public static Func<ComboBox, bool> ComboBoxFilter;
            public static Func<PrintMarginEditor, bool> PrintMarginEditorFilter;
            public static Func<TextStyleEditor, bool> TextStyleEditorFilter;

            /// <summary>
            /// One shared instance whose methods back the static filter delegates declared above.
            /// </summary>
            public static readonly CharText Instance = new CharText();

            internal bool MatchesCheckBoxName(SynRadioCheckBox checkBox)
            {
                return checkBox.Name == StringPool.ReadPackedString(546455);
            }

            internal string FontFamilyName(FontFamily font)
            {
                return font.Source;
            }

            internal bool GroupBoxNameMatches(SynGroupBox groupBox)
            {
                // A blank name skips the comparison, which keeps Equals from being called on a
                // null Name.
                if (!string.IsNullOrWhiteSpace(groupBox.Name))
                    return groupBox.Name.Equals(StringPool.ReadPackedString(546466), (StringComparison)EmbeddedData.ReadInt32(129152));

                return EmbeddedData.ReadInt32(129156) != 0;
            }

            internal bool IsCheckBoxVisible(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool CheckBoxTagEquals(SynRadioCheckBox checkBox)
            {
                return checkBox.CustomValue == StringPool.ReadPackedString(93881);
            }

            internal bool IsCheckBoxEnabled(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsCheckBoxChecked(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsVisibleCheckBoxUnchecked(SynRadioCheckBox checkBox)
            {
                // Only a box that is both checked and in the configured visibility has its
                // CustomValue inspected; every other box gets the fixed result.
                if (checkBox.IsChecked && checkBox.Visibility.Equals((Visibility)EmbeddedData.ReadInt32(129160)))
                    return string.IsNullOrWhiteSpace(checkBox.CustomValue) == (EmbeddedData.ReadInt32(129164) != 0);

                return EmbeddedData.ReadInt32(129168) != 0;
            }

            internal bool IsCheckBoxReadOnly(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsCheckBoxFocusable(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsCheckBoxHittable(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsTypeSelectorMode(TypeSelector selector)
            {
                return selector.Visibility == (Visibility)EmbeddedData.ReadInt32(129172);
            }

            internal bool IsGroupBoxVisibleOfType(SynGroupBox groupBox)
            {
                // Contains matches any name holding the pooled text, not just an exact name, so
                // several group boxes can pass this test.
                if (!string.IsNullOrWhiteSpace(groupBox.Name) && groupBox.Name.Contains(StringPool.ReadPackedString(546466)))
                    return groupBox.Visibility == (Visibility)EmbeddedData.ReadInt32(129176);

                return EmbeddedData.ReadInt32(129180) != 0;
            }

            internal bool IsCheckBoxEditable(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsJahresabschlussInPeriod(GarlaLio.Models.Entities.Jahresabschluss jahresabschluss)
            {
                // Both sides go through GetRequiredGuid, so the entity is matched to the current
                // context's entry by identifier, not by reference.
                if (EntityIdReader.GetRequiredGuid(jahresabschluss) == EntityIdReader.GetRequiredGuid(ProgramContext.GetCurrentContext().Jahresabschluss)
                    && jahresabschluss.IsAbgeschlossen)
                {
                    DateTime? stichtag = jahresabschluss.Stichtag;
                    DateTime? aktuellerStichtag = ProgramContext.GetCurrentContext().Jahresabschluss.Stichtag;

                    // The single & evaluates both HasValue checks; if either date is missing, the
                    // stored fallback decides instead of a comparison against a default date.
                    if (!(stichtag.HasValue & aktuellerStichtag.HasValue))
                        return EmbeddedData.ReadInt32(129184) != 0;

                    // Both dates are known here, so GetValueOrDefault returns the real values; a
                    // Stichtag equal to the current one does not count as earlier.
                    return stichtag.GetValueOrDefault() < aktuellerStichtag.GetValueOrDefault();
                }

                return EmbeddedData.ReadInt32(129188) != 0;
            }

            internal bool IsGroupBoxEnabled(SynGroupBox groupBox)
            {
                return groupBox.IsEnabled;
            }

            internal bool IsGroupBoxActive(SynGroupBox groupBox)
            {
                return groupBox.IsEnabled;
            }

            internal bool IsCheckBoxSelected(SynRadioCheckBox checkBox)
            {
                return checkBox.IsChecked;
            }

            internal bool IsTextBoxEmpty(TextBox textBox)
            {
                // Comparing against a stored flag lets one method mean either "blank" or "filled",
                // depending on that flag.
                return string.IsNullOrWhiteSpace(textBox.Text) == (EmbeddedData.ReadInt32(129192) != 0);
            }

            internal bool IsComboBoxEmpty(ComboBox comboBox)
            {
                return string.IsNullOrWhiteSpace(comboBox.Text) == (EmbeddedData.ReadInt32(129196) != 0);
            }

            internal bool IsTextStyleEditorVisible(TextStyleEditor editor)
            {
                return editor.IsVisible;
            }

            internal string CharToString(char character)
            {
                return character.ToString();
            }
        }

        private sealed class SettingNameFilter
        {
            public string SettingKey;

            internal bool MatchesSettingName(WpSetting setting)
            {
                // Only the key is trimmed; the setting's own Name must match the trimmed key
                // exactly, including case.
                return setting.Name == SettingKey.Trim();
            }

            internal bool TypeSelectorMatchesKey(TypeSelector selector)
            {
                // Hidden selectors never compare keys and always yield the stored default.
                if (selector.Visibility == Visibility.Visible)
                    return string.Equals(SettingKey, selector.Key, (StringComparison)EmbeddedData.ReadInt32(129208));

                return EmbeddedData.ReadInt32(129212) != 0;
            }
        }

        private sealed partial class GroupChildFinder
        {
            public SynRadioCheckBox AnchorCheckBox;
            public Func<SynRadioCheckBox, bool> CheckBoxPredicate;

            internal bool HasCheckBoxInGroup(SynGroupBox groupBox)
            {
                IEnumerable<SynRadioCheckBox> checkBoxes = UIHelper.FindLogicalChildren<SynRadioCheckBox>(groupBox);

                // The predicate is filled in lazily and kept, so IsValidRadioSelection is the
                // fallback only when none was assigned before the first call.
                if (CheckBoxPredicate == null)
                    CheckBoxPredicate = IsValidRadioSelection;

                // Any stops at the first matching child; a group box with no SynRadioCheckBox
                // children yields false.
                return checkBoxes.Any(CheckBoxPredicate);
            }
        }

        // from GrundsatzfragenPage.ShareholderAmount.cs
        /// <summary>
        /// Clears all account assignments of the current year's capital-difference document and
        /// tells the user once. It does nothing when the document is missing or has no assignments.
        /// </summary>
        private void RemoveAccountAssignments()
        {
            using (var db = new WpSoftDatabase())
            {
                // Assignments are loaded eagerly so they can be deleted one by one within the same
                // connection.
                var dokument = db.WpDocuments.LoadWith(x => x.Assignments).FirstOrDefault(x => x.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id &&
                                                                                               x.WpDefaultDocumentId == WpDefaultDocumentSumGuid.AktiverUnterschiedsbetrag);
                if (dokument != null)
                {
                    if (dokument.Assignments.Any())
                    {
                        foreach (var assignment in dokument.Assignments)
                        {
                            db.Delete(assignment);
                        }

                        // Submits the deletions before the message is shown, so the reset has been
                        // stored by the time the user sees it.
                        db.Submit();
                        var result = SynMessageBox.Show("Der Aktive Unterschiedsbetrag im Kapitalkontoblatt wurde aufgrund von Änderungen an den Geschäftsführern im Deckblatt zurückgesetzt.", "Warnung", Screens.Current(), SynMessageBoxIcons.Info);
                    }
                }
            }
        }

        private static string? ExtractSelectedValue(object element)
        {
            // Default returned for hidden elements, unknown element types, blank text and panels
            // with no visible radio.
            string result = "0,00";
            var view = element as FrameworkElement;
            var breake = false;
            // Walks up the logical parents; if any ancestor is not Visible, the element counts as
            // hidden even when its own Visibility is Visible, and the default is returned.
            while (view != null && !breake)
            {
                view = view.Parent as FrameworkElement;
                if (view != null && view.Visibility != Visibility.Visible)
                {
                    breake = true;
                }
            }

            if (!breake)
            {
                var radio = element as SynRadioCheckBox;
                if (radio != null)
                {
                    if (radio.Visibility.Equals(Visibility.Visible))
                    {
                        // Tag is converted with ToString, so a radio without a Tag throws here
                        // instead of returning the default.
                        result = radio.Tag.ToString();
                    }
                }
                else
                {
                    var stack = element as StackPanel;
                    if (stack != null)
                    {
                        if (stack.Visibility == Visibility.Visible)
                        {
                            // Only the first visible radio in the panel counts; hidden options are
                            // skipped, and if none is visible the default "0,00" is kept.
                            var radio2 = stack.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(x => x.Visibility == Visibility.Visible);
                            if (radio2 != null)
                            {
                                result = radio2.Tag.ToString();
                            }
                        }
                    }
                    else
                    {
                        var text = element as TextBox;
                        if (text != null)
                        {
                            // Blank or whitespace text keeps the default rather than returning an
                            // empty value.
                            if (!string.IsNullOrWhiteSpace(text.Text))
                            {
                                if (text.Visibility.Equals(Visibility.Visible))
                                {
                                    result = text.Text;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        private void FillCapitalDocumentIds(WpSoftDatabase db, bool isComplementare)
        {
            int count = 0;
            List<Guid> ids;
            if (isComplementare)
            {
                // The count is compared against a fixed list of 15 document ids, so shareholders
                // beyond the fifteenth get no capital-share document.
                count = FirstShareHolders.Count;
                ids = new List<Guid> ()
                {
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer1,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer2,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer3,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer4,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer5,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer6,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer7,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer8,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer9,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer10,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer11,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer12,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer13,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer14,
                    WpDefaultDocumentGuid.KapitalanteileKomplementaer15,
                };
            }
            else
            {
                count = SecondShareHolders.Count;
                ids = new List<Guid> ()
                {
                    WpDefaultDocumentGuid.KapitalanteileKommanditist1,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist2,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist3,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist4,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist5,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist6,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist7,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist8,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist9,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist10,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist11,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist12,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist13,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist14,
                    WpDefaultDocumentGuid.KapitalanteileKommanditist15,
                };
            }

            for (int i = 0; i < ids.Count; i++)
            {
                bool signed = false;
                var id = ids.ElementAtOrDefault(i);
                // Slots below the shareholder count are signed and the rest are unsigned, e.g.
                // with 3 shareholders slots 1–3 are signed and 4–15 unsigned. Every one of the 15
                // documents is initialised each time, so earlier signatures on surplus slots are
                // cleared.
                if (i < count)
                {
                    signed = true;
                }

                InitWpDocSignature(db, id, signed);
            }
        }

        private static string NormalizeDisplayValue(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                if (value.Equals(""))
                {
                    return "";
                }
            }

            return value;
        }

        private bool HandleSignatureState(bool isSigned)
        {
            // An unsigned state resets the position number to 0 before anything else happens.
            if (!isSigned)
            {
                DocumentSignature.PositionNumber = 0;
            }

            if (isSigned)
            {
                // When signed, selects the shareholder automatically only if exactly one exists;
                // the result reports whether that selection happened.
                return ShareHolderDataGrid.SelectShareHolderIfIsOnlyOne(this, DocumentSignature, true);
            }

            return false;
        }

        // from GrundsatzfragenPage.Construction.xaml.cs
    public bool IsMusterbericht => CurrentContext.IsMusterbericht;

    public bool IsStartup => (_DocumentModel?.IsStartup ?? false);

    public bool IsNotStartup => !(_DocumentModel?.IsStartup ?? false);

    public bool IsDatev => CurrentContext.IsDatev;

    public bool IsGmbhCoKg => _DocumentModel?.IsGmbhCoKg ?? false;

    /// <summary>
    /// The setting is read only when the key exists; a missing key or no document model gives
    /// false.
    /// </summary>
    private bool _printLogoZm => _DocumentModel?.Settings.Keys.Contains("PrintLogoZm") == true 
                               && (bool) _DocumentModel.Settings["PrintLogoZm"];

    public System.Collections.ObjectModel.ObservableCollection<ShareHolder> Komplementaere
    {
      get
      {
        // The list is built from the XML once, on first read, and reused afterwards; later changes
        // to the XML are not reread.
        if (FirstShareHolders == null)
        {
          FirstShareHolders = new System.Collections.ObjectModel.ObservableCollection<ShareHolder>();
          // Element returns null when there is no "Komplementaere" node, so SafeSelectNodes is
          // called on a possibly null element.
          foreach (var nodeAsT in _DocumentModel.EstValues.Holder.Element(XName.Get("Komplementaere"))
            .SafeSelectNodes("./ShareHolder"))
          {
            FirstShareHolders.Add(nodeAsT);
          }
          // Raised inside the getter so views bound before the list existed pick up the new
          // collection.
          OnChange(nameof(Komplementaere));
        }
        return FirstShareHolders;
      }
    }

    public System.Collections.ObjectModel.ObservableCollection<ShareHolder> Kommanditisten
    {
      get
      {
        if (SecondShareHolders == null)
        {
          SecondShareHolders = new System.Collections.ObjectModel.ObservableCollection<ShareHolder>();
          foreach (var nodeAsT in _DocumentModel.EstValues.Holder.Element(XName.Get("Kommanditisten"))
            .SafeSelectNodes("./ShareHolder"))
          {
            SecondShareHolders.Add(nodeAsT);
          }
          OnChange(nameof(Kommanditisten));
        }
        return SecondShareHolders;
      }
    }

    public double Percentage
    {
      get
      {
        return percentageValue;
      }
      set
      {
        percentageValue = value;
        // IsPercentageValid is raised along with Percentage so bindings on the validity flag
        // refresh when the value changes.
        OnChange(nameof(Percentage));
        OnChange(nameof(IsPercentageValid));
      }
    }

    /// <summary>
    /// Only a GmbH &amp; Co. KG is checked; other company types always count as valid. The limited
    /// partners' shares must sum to 100 within 100 * double.Epsilon, so a total like 99.999 is
    /// invalid.
    /// </summary>
    public bool IsPercentageValid => IsGmbhCoKg ? (Math.Abs(Kommanditisten.Sum(kommanditist => kommanditist.Percentage) - 100) < 100 * double.Epsilon) : true;

    public string SelectedExceeding
    {
      get
      {
        return label;
      }
      set
      {
        label = value;
      }
    }

    /// <summary>
    /// Requires both republishing and a due date on or after 14 December 2018.
    /// </summary>
    public bool DueDate20181214OrLater => 
      CurrentContext.WillBeRepublished && LogicalDueDate >= new DateTime(2018, 12, 14);

        // from GrundsatzfragenPage.PageSettings.xaml.cs
        /// <summary>
        /// If no glyph typeface can be read, this returns true. Otherwise it returns the typeface's
        /// Symbol flag.
        /// </summary>
        private static bool IsFontUsable(FontFamily family)
        {
            GlyphTypeface face = GetGlyphTypeface(family);
            return face != null ? face.Symbol : true;
        }

        private static GlyphTypeface GetGlyphTypeface(FontFamily family)
        {
            GlyphTypeface gtf = null;
            // Only the first typeface of the family is inspected. A family with no typefaces
            // yields null.
            Typeface tf = family.GetTypefaces()?.FirstOrDefault();
            if (tf != null) tf.TryGetGlyphTypeface(out gtf);
            return gtf;
        }

        // from GrundsatzfragenPage.Answers.xaml.cs
        private void SynRadioCheckBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
            RearrangeGrundsatzfragenTextCom();
        }

        private bool PercentageDeviationVisible
        {
            get
            {
                // Every condition must hold in this order; any single failed condition hides the
                // deviation. Design mode always hides it.
                if (DesignMode || CheckBox158.IsChecked != true)
                    return false;
                if (CheckBox160.IsChecked == true)
                    return false;
                if (CheckBox161.IsChecked != true)
                    return false;
                // Checking 166 together with 168 or 169 suppresses the deviation even when all the
                // other conditions are met.
                if (CheckBox166.IsChecked == true && (CheckBox168.IsChecked == true || CheckBox169.IsChecked == true))
                    return false;
                if (CheckBox170.IsChecked != true)
                    return false;
                // Either 172 or 173 is enough to show it.
                return CheckBox172.IsChecked == true || CheckBox173.IsChecked == true;
            }
        }

        // from a piece of GrundsatzfragenPage that held only these (dropped once empty)
        /// <summary>
        /// Returns true when nothing was written and false once any shareholder text or calculated
        /// value changed. Nothing runs in read mode or when the balance sheet is not calculated.
        /// </summary>
        private bool ProcessShareholderTransfers(WpSettingsManager parSettings) {
            bool result = true;
            if (!this.IsInReadMode()) {
                bool? isBalanceSheetCalculated = ViewModelContext.Current.CurrentJahresabschluss?.IsBalanceSheetCalculated();
                // A missing current Jahresabschluss gives null here, which counts the same as not
                // calculated.
                if (isBalanceSheetCalculated == true) {
                    using (var context = WpSoftDatabase.GetGarlaLioDB(BaseViewModel.Instance.Dbms)) {
                        // Attaching lets the calculated values set further down be saved by the
                        // SaveChanges call at the end.
                        context.Attach(ViewModelContext.Current.CurrentJahresabschluss);
                        string neueGeschaeftsfuehrerText = string.Empty, alteGeschaeftsfuehrerText = string.Empty;
                        if (parSettings.Contains(Setting.GrundsatzfragenGeschaeftsfuehrerText20200116Rtf, SettingScope.AnnualReport)) {
                            alteGeschaeftsfuehrerText = parSettings.Get(Setting.GrundsatzfragenGeschaeftsfuehrerText20200116Rtf, SettingScope.AnnualReport).Value;
                        }
                        string neueInhaberText = string.Empty, alteInhaberText = string.Empty;
                        if (parSettings.Contains(Setting.GrundsatzfragenInhaberText20200116Rtf, SettingScope.AnnualReport)) {
                            alteInhaberText = parSettings.Get(Setting.GrundsatzfragenInhaberText20200116Rtf, SettingScope.AnnualReport).Value;
                        }
                        // Null totals mean "no value". They stay null unless both shareholder
                        // lists have entries, and that null is then compared with and stored
                        // against the calculated values.
                        double? totalBezuege = null, totalGewinnentnahmen = null;
                        CalculatedValue jahresueberschussCalculatedValue = ViewModelContext.Current.CurrentJahresabschluss.GetCalculatedValue(23);
                        double? jahresueberschuss = null;
                        if (jahresueberschussCalculatedValue != null) {
                            jahresueberschuss = jahresueberschussCalculatedValue.ToDouble();
                        }
                        CalculatedValue entnahmenCalculatedValue = ViewModelContext.Current.CurrentJahresabschluss.GetCalculatedValue(25);
                        double? entnahmen = null;
                        if (entnahmenCalculatedValue != null) {
                            entnahmen = entnahmenCalculatedValue.ToDouble();
                        }
                        StringBuilder stringBuilder = new StringBuilder();
                        // Both lists must be non-empty for any total to be built. A single empty
                        // list leaves both totals null.
                        if (FirstShareHolders.Count > 0 && SecondShareHolders.Count > 0) {
                            foreach (ShareHolder shareHolder in SecondShareHolders) {
                                // Once a list has a holder, its total starts at 0. Holders whose
                                // amount is null or negative are skipped. For example, amounts
                                // 100, null, -20 and 50 give 150, and a list with no usable amount
                                // gives 0 rather than null.
                                if (!totalBezuege.HasValue) {
                                    totalBezuege = 0;
                                }
                                double? bezugeTeam = shareHolder.BetragEntnahmen;
                                if (bezugeTeam.HasValue) {
                                    bezugeTeam = shareHolder.BetragEntnahmen;
                                    if (bezugeTeam.GetValueOrDefault() >= 0) {
                                        bezugeTeam = totalBezuege;
                                        double? amount3 = shareHolder.BetragEntnahmen;
                                        // Both operands are non-null at this point, so this always
                                        // yields the sum.
                                        totalBezuege = bezugeTeam != null & amount3 != null
                                            ? new double?(bezugeTeam.GetValueOrDefault() + amount3.GetValueOrDefault())
                                            : null;
                                    }
                                }
                            }
                            foreach (ShareHolder shareHolder in FirstShareHolders) {
                                if (!totalGewinnentnahmen.HasValue) {
                                    totalGewinnentnahmen = 0;
                                }
                                double? betragEntnahmen = shareHolder.BetragEntnahmen;
                                if (betragEntnahmen.HasValue) {
                                    betragEntnahmen = shareHolder.BetragEntnahmen;
                                    if (betragEntnahmen.GetValueOrDefault() >= 0) {
                                        betragEntnahmen = totalGewinnentnahmen;
                                        double? amount3 = shareHolder.BetragEntnahmen;
                                        totalGewinnentnahmen = betragEntnahmen != null & amount3 != null
                                            ? new double?(betragEntnahmen.GetValueOrDefault() + amount3.GetValueOrDefault())
                                            : null;
                                    }
                                }
                            }
                            RecalculateUnderestimatedAmount();
                            if (!IsInReadMode()) {
                                stringBuilder.Append(NACHGEORDNET_INHABER);
                            }
                        }
                        // The warning therefore appears whenever both lists are non-empty. It is
                        // shown before anything is written or saved.
                        if (stringBuilder.Length > 0) {
                            SynMessageBox.Show(stringBuilder.ToString(), Str.Warning, Application.Current.MainWindow, SynMessageBoxIcons.Warning);
                        }
                        // Texts and totals count only while the option panel is visible and the
                        // box is ticked. Otherwise the texts stay empty and the totals are null,
                        // so stored texts are removed and stored values are overwritten with null
                        // below.
                        if (OptionPanel.Visibility == Visibility.Visible && CheckBox17.IsChecked == true) {
                            neueGeschaeftsfuehrerText = GetShareHolderText(SecondShareHolders);
                            neueInhaberText = GetShareHolderText(FirstShareHolders);
                        } else {
                            totalGewinnentnahmen = null; totalBezuege = null;
                        }
                        // RiskLevel 1 forces entry into this block, but each write inside still
                        // depends on its own comparison.
                        if (neueInhaberText != alteInhaberText || neueGeschaeftsfuehrerText != alteGeschaeftsfuehrerText || totalGewinnentnahmen != entnahmen || totalBezuege != jahresueberschuss || ViewModelContext.Current.CurrentJahresabschluss.RiskLevel == 1) {
                            if (neueGeschaeftsfuehrerText != alteGeschaeftsfuehrerText) {
                                // An empty text removes the stored setting instead of storing an
                                // empty string.
                                if (!string.IsNullOrEmpty(neueGeschaeftsfuehrerText)) {
                                    parSettings.Get(Setting.GrundsatzfragenGeschaeftsfuehrerText20200116Rtf, SettingScope.AnnualReport).Value = neueGeschaeftsfuehrerText;
                                } else {
                                    parSettings.Remove(DomainType.Firm, Setting.GrundsatzfragenGeschaeftsfuehrerText20200116Rtf, ViewModelContext.Current.CurrentJahresabschluss.UID);
                                }
                                // Runs once per changed text, so it may run twice in one call.
                                FillCapitalDocumentIds(context, false);
                                result = false;
                            }
                            if (neueInhaberText != alteInhaberText) {
                                if (!string.IsNullOrEmpty(neueInhaberText)) {
                                    parSettings.Get(Setting.GrundsatzfragenInhaberText20200116Rtf, SettingScope.AnnualReport).Value = neueInhaberText;
                                } else {
                                    parSettings.Remove(DomainType.Firm, Setting.GrundsatzfragenInhaberText20200116Rtf, ViewModelContext.Current.CurrentJahresabschluss.UID);
                                }
                                FillCapitalDocumentIds(context, false);
                                result = false;
                            }
                            if (jahresueberschuss != totalBezuege) {
                                Jahresabschluss jahresabschluss = ViewModelContext.Current.CurrentJahresabschluss;
                                bool b = jahresabschluss.AddSetCalculatedValue(23, totalBezuege, null);
                                result = false;
                            }
                            if (entnahmen != totalGewinnentnahmen) {
                                Jahresabschluss jahresabschluss = ViewModelContext.Current.CurrentJahresabschluss;
                                bool b = jahresabschluss.AddSetCalculatedValue(25, totalGewinnentnahmen, null);
                                result = false;
                            }
                        }
                        // Saves even when nothing above changed.
                        context.SaveChanges();
                    }
                }
            }
            return result;
        }

        // from GrundsatzfragenPage.cs
        private bool SaveAnswers(WpSettingsManager wpSettingsManager)
        {
            // The return value comes from embedded data, not from any outcome of the saves below,
            // so callers get the same result whichever branch runs.
            bool result = Holders.EmbeddedData.ReadInt32(114180) != 0;

            // With an annual report present, settings are created, updated or deleted per checkbox
            // and then saved together at the end; otherwise each setting is handled through
            // SaveSetting.
            if (WpSingleton.Instance.DoesJahresabschlussExist(this))
            {
                bool hasValues = Holders.EmbeddedData.ReadInt32(114184) != 0;

                // Only an explicit true counts as checked; false and an indeterminate null both
                // take the delete branch.
                if (CheckBox158.IsChecked == true)
                {
                    // This overwrites the flag read above, so when both checkboxes are checked the
                    // later read decides which branch handles N076.
                    hasValues = Holders.EmbeddedData.ReadInt32(114188) != 0;
                    wpSettingsManager.CreateOrUpdateSettingAsDatetime(NotariatEnum.N116.ToString());
                    wpSettingsManager.CreateOrUpdateSettingAsDatetime(NotariatEnum.N117.ToString());
                }
                else
                {
                    wpSettingsManager.DeleteSetting(NotariatEnum.N116.ToString());
                    wpSettingsManager.DeleteSetting(NotariatEnum.N117.ToString());
                }

                if (CheckBox176.IsChecked == true)
                {
                    hasValues = Holders.EmbeddedData.ReadInt32(114192) != 0;
                    wpSettingsManager.CreateOrUpdateSettingAsDatetime(NotariatEnum.N118.ToString());
                }
                else
                {
                    wpSettingsManager.DeleteSetting(NotariatEnum.N118.ToString());
                }

                if (hasValues)
                {
                    // This result is used without a null check, so the N076 setting is expected to
                    // exist already when this branch runs.
                    var jahresabschlussGroup = wpSettingsManager.GetSetting(NotariatEnum.N076.ToString(), DomainType.WpGrundsatzModel);
                    bool value = Holders.EmbeddedData.ReadInt32(114196) != 0;
                    jahresabschlussGroup.SetValue(value.ToString());
                }
                else
                {
                    // N076 is keyed to the current annual report's Id, so CurrentJahresabschluss
                    // must be set here.
                    wpSettingsManager.UpdateOrInsertString(DomainType.WpGrundsatzModel, NotariatEnum.N076.ToString(), WpSingleton.Instance.CurrentJahresabschluss.Id);
                }

                // Nothing made above is written until this call; an exception before it leaves
                // every change unsaved.
                wpSettingsManager.SaveSettings();
            }
            else
            {
                var done = SaveSetting(wpSettingsManager, NotariatEnum.N076.ToString(), NotariatEnum.N117.ToString(), this.FirstOptionPanel);
                var doneQualified = SaveSetting(wpSettingsManager, NotariatEnum.N116.ToString(), NotariatEnum.N117.ToString(), Holders.EmbeddedData.ReadInt32(114204) != 0);
                SaveSetting(wpSettingsManager, NotariatEnum.N117.ToString(), NotariatEnum.N117.ToString(), Holders.EmbeddedData.ReadInt32(114208) != 0);

                // Panel34 is saved under N076 unless N076 already exists and reads as true; a
                // missing, unparsable or false value lets the save run.
                if (!(wpSettingsManager.CheckifExist(group: NotariatEnum.N076.ToString(), domainType: DomainType.WpGrundsatzModel)
                    && wpSettingsManager.GetSetting(NotariatEnum.N076.ToString(), DomainType.WpGrundsatzModel).GetAsBool().HasValue
                    && wpSettingsManager.GetSetting(NotariatEnum.N076.ToString(), DomainType.WpGrundsatzModel).GetAsBool().Value))
                {
                    var done2 = SaveSetting(wpSettingsManager, NotariatEnum.N076.ToString(), NotariatEnum.N118.ToString(), this.Panel34);
                }

                var doneClose = SaveSetting(wpSettingsManager, NotariatEnum.N118.ToString(), NotariatEnum.N118.ToString(), Holders.EmbeddedData.ReadInt32(114212) != 0);
            }

            return result;
        }

        void SaveDocumentReference(Guid file1Id, System.Windows.Controls.TextBox textBox)
        {
            using (var dbContext = DataAccess.DataUtils.GetDatabaseContext(WpSingleton.Instance.NetworkSettings.CurrentNetworkConnectionString))
            {
                // The document is matched by both the default-document Id and the current annual
                // report, so the same template in another report stays untouched.
                WpDocument file1 = dbContext.WpDocuments.FirstOrDefault(a => a.WpDefaultDocumentId == file1Id && a.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id);

                if (file1 != null)
                {
                    // An empty box never clears stored content, and unchanged text skips the
                    // database write.
                    if (textBox != null && !string.IsNullOrEmpty(textBox.Text) && textBox.Text != file1.WpContent)
                    {
                        file1.WpContent = textBox.Text;

                        dbContext.Update(file1);

                        dbContext.SaveChanges();
                    }
                }
            }
        }

        void SaveTextField(WpSettingsManager wpSettingsManager, System.Windows.Controls.TextBox textbox1, Guid guidFile, string group, string enumString)
        {
            if (textbox1 != null)
            {
                if (!String.IsNullOrEmpty(group) && !String.IsNullOrEmpty(enumString))
                {
                    // The setting is marked true only once there is text to write into the
                    // document.
                    if (!String.IsNullOrEmpty(textbox1.Text))
                    {
                        SaveDocumentReference(guidFile, textbox1);
                        bool close = SaveSetting(wpSettingsManager, group, enumString, true);
                    }
                }
            }
        }

        void ApplyDateSetting(WpSettingsManager wpSettingsManager, string settingString)
        {
            System.Nullable<DateTime> huDateTime = null;

            // Only these two keys map to a date; any other key, or a null date, falls through to
            // UpdateOrInsertString.
            if (settingString.Equals(WpGrundsatzString.SolvencyString))
            {
                huDateTime = PrimaryDate;
            }
            else if (settingString.Equals(WpGrundsatzString.QualifiedString))
            {
                huDateTime = SecondaryDate;
            }

            if (huDateTime != null)
            {
                // The date is stored with the current culture's DateTime format, so reading it
                // back depends on that culture.
                wpSettingsManager.GetSetting(settingString, DomainType.WpGrundsatzModel).SetValue(huDateTime.ToString());
            }
            else
            {
                wpSettingsManager.UpdateOrInsertString(DomainType.WpGrundsatzModel, settingString, WpSingleton.Instance.CurrentJahresabschluss.Id);
            }
        }

        bool SaveSelection(WpSettings.WpSettingsManager wpSettingsManager, string enumString, TypeSelector typeSelector,
            bool saveHuDateTime, int valueString, bool defaultResult)
        {
            string InputString = string.Empty;
            string settingsString = string.Empty;
            int huDateTimeNumber = 0;

            if (typeSelector.IsChecked)
            {
                // A zero enum value counts as no input and leads to the delete branch below.
                int numberString = (int)typeSelector;

                if (numberString != 0)
                {
                    InputString = numberString.ToString();
                }

                if (wpSettingsManager.CheckifExist(group: enumString, domainType: Models.Entities.DomainType.WpGrundsatzModel))
                {
                    // The stored value must parse as an integer to be compared; otherwise
                    // settingsString stays empty and any input counts as changed.
                    if (Int32.TryParse(wpSettingsManager.GetSetting(enumString, DomainType.WpGrundsatzModel).Value, out huDateTimeNumber))
                    {
                        settingsString = huDateTimeNumber.ToString();
                    }
                }
            }
            else if (saveHuDateTime)
            {
                InputString = valueString.ToString();
            }

            if (String.IsNullOrEmpty(InputString))
            {
                wpSettingsManager.DeleteSetting(enumString, defaultResult);
            }
            else
            {
                // The stored setting is rewritten only when the value differs, but SaveHuDateTime
                // runs either way.
                if (!InputString.Equals(settingsString, StringComparison.OrdinalIgnoreCase))
                {
                    WpSetting settingFalse = wpSettingsManager.GetSetting(group: enumString);

                    if (settingFalse != null)
                    {
                        _ = settingFalse.SetValue(InputString);
                    }
                }

                SaveHuDateTime(wpSettingsManager, enumString, InputString, string.Empty);
            }

            // As in SaveAnswers, the result comes from embedded data and not from what was saved.
            return Holders.EmbeddedData.ReadInt32(114292) != 0;
        }

        bool SaveSetting(WpSettings.WpSettingsManager wpSettingsManager, string settingKey, string expectedName)
        {
            // A null value is passed on, which the overload taking the value then receives.
            return SaveSetting(wpSettingsManager, settingKey, expectedName, null);
        }

    }
}
