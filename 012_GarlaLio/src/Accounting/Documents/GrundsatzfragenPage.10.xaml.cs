using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using MinoTia;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Accounting.Documents
{
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
		#region Xaml handlers

		private void tbKurz_TextChanged(object sender, TextChangedEventArgs e)
        {
            // TextChanged also fires while XAML values load; the IsLoaded check keeps
            // initialisation from marking the page dirty or rebuilding the signature.
            if (IsLoaded)
            {
                DocumentSignature.SetDataCollection(GetAcAccountingData());

                MakeDirty();

                // Only the amount box affects GroupBox12, so other text boxes skip its refresh.
                if (sender == AmountTextBox)
                {
                    GroupBox12.Refresh();
                }
            }
        }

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

        #endregion Xaml handlers


        #region Event handlers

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

        void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MakeDirty();
        }

        private void printMarginInput_PrintMarginChanged(PrintMarginEditor sender, System.EventArgs<WpPrintMargin> args)
        {
            MakeDirty();

            // show infobox if the page has less fillable lines than the default page
            if (sender != null)
            {
                if (!GeneralHelper.IsNull(sender.SourceUpdated))
                {
                    // Only edits that changed PrintMargin itself can raise the hint; other source
                    // updates still mark the page dirty and refresh below.
                    if (sender.SourceUpdated == nameof(sender.PrintMargin))
                    {
                        if (Environment.Instance.GetXaml().GetBool("Allow_Tutorial_Infos", true) && DocumentHandler.Settings.IsFirstDocument)
                        {
                            // The threshold check groups as (lines strictly between the 160x160
                            // and A4 fillable-line counts) OR (characters per line strictly
                            // between 110 and 120); the NOT read-only and non-null conditions bind
                            // only to the line-count test because && binds tighter than ||.
                            if (!MarginEditor.IsReadOnly && !GeneralHelper.IsNull(MarginEditor.PrintMargin) && ((MarginEditor.PrintMargin.NumberOfLines > PageDimensions.PAGESIZE_160_X_160.GetNumberOfFillableLines(new WpPrintMargin())) && (MarginEditor.PrintMargin.NumberOfLines < PageDimensions.PAGESIZE_A4.GetNumberOfFillableLines(new WpPrintMargin())) || (MarginEditor.PrintMargin.FillCharactersPerLine > 110) && (MarginEditor.PrintMargin.FillCharactersPerLine < 120)))
                            {
                                // The message receives the A4 count first and the 160x160 count
                                // second, both measured with a default WpPrintMargin, so the text
                                // can quote the default capacities of the two formats.
                                var result = SynMessageBox.Show(L.GetString("HELP_GS_PRINT_MARGIN", PageDimensions.PAGESIZE_A4.GetNumberOfFillableLines(new WpPrintMargin()), PageDimensions.PAGESIZE_160_X_160.GetNumberOfFillableLines(new WpPrintMargin())), L.GetString("HELP_REPORTS_LAYOUT_A4"), SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                            }
                        }
                    }
                }
            }
            GroupBox54.Refresh();
            DocumentSignature.SetDataCollection(GetAcAccountingData());
        }

        private void ShareHolder_LostFocus(object sender, RoutedEventArgs e)
        {
            RecalculateUnderestimatedAmount();
            DocumentSignature.SetDataCollection(GetAcAccountingData());
        }

        void mitunterzeichner_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Any co-signer edit sets the flag; nothing here clears it again.
            HasCoSigner = true;
        }

        void mitunterzeichner_TextChanged(object sender, TextChangedEventArgs e)
        {
            HasCoSigner = true;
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

        private void CbPruefungsbericht_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // set to false when pruefbericht is selected
            if (CheckBox160.IsChecked == true)
            {
                // Sibling options find their group by holding the group's checkbox in Tag; every
                // checkbox on the page whose Tag is that same parent gets cleared.
                SynRadioCheckBox parent = (sender as SynRadioCheckBox).Tag as SynRadioCheckBox;
                var cbs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(x => x.Tag as SynRadioCheckBox == parent);

                foreach (SynRadioCheckBox item in cbs)
                {
                    item.IsChecked = false;
                }
            }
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

        private void TbUserAttachment_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            MakeDirty();

            DocumentSignature.SetDataCollection(GetAcAccountingData());
        }

        #endregion Event handlers
    }
}
