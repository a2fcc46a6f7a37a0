/*
 * Reacts to edits on the page's input controls. Most handlers mark the page dirty and pass fresh
 * data from GetAcAccountingData to DocumentSignature, so the signature stays in step with each
 * edit. Co-signer inputs set HasCoSigner. One checkbox handler clears grouped checkboxes, and the
 * print-margin handler can show a one-time layout hint.
 */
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
            // Text changes raised before the page has loaded are ignored, so they neither mark the
            // page dirty nor rebuild the signature data.
            if (IsLoaded)
            {
                DocumentSignature.SetDataCollection(GetAcAccountingData());

                IsPageDirty = true;

                // Of the text boxes wired to this handler, only the amount box also refreshes
                // GroupBox12.
                if (sender == AmountTextBox)
                {
                    GroupBox12.Refresh();
                }
            }
        }

        void mitunterzeichner_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            HasCoSigner = true;
        }

        void mitunterzeichner_TextChanged(object sender, TextChangedEventArgs e)
        {
            HasCoSigner = true;
            DocumentSignature.SetDataCollection(GetAcAccountingData());
        }

        private void CbPruefungsbericht_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // set to false when pruefbericht is selected
            if (CheckBox160.IsChecked == true)
            {
                // Checkboxes belong together when their Tag is the same parent checkbox. Because
                // the sender's own Tag matches, the sender is cleared along with the others.
                SynRadioCheckBox parent = (sender as SynRadioCheckBox).Tag as SynRadioCheckBox;
                var cbs = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(x => x.Tag as SynRadioCheckBox == parent);

                foreach (SynRadioCheckBox item in cbs)
                {
                    item.IsChecked = false;
                }
            }
        }

        private void TbUserAttachment_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            IsPageDirty = true;

            DocumentSignature.SetDataCollection(GetAcAccountingData());
        }

        #endregion Xaml handlers


        #region Event handlers

        void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            IsPageDirty = true;
        }

        private void printMarginInput_PrintMarginChanged(PrintMarginEditor sender, System.EventArgs<WpPrintMargin> args)
        {
            IsPageDirty = true;

            // show infobox if the page has less fillable lines than the default page
            if (sender != null)
            {
                // SourceUpdated names the property that changed. The hint is considered only when
                // the margin itself changed.
                if (!GeneralHelper.IsNull(sender.SourceUpdated))
                {
                    if (sender.SourceUpdated == nameof(sender.PrintMargin))
                    {
                        // The hint appears only on the first document, and only while tutorial
                        // infos are allowed, which they are when the setting is absent.
                        if (Environment.Instance.GetXaml().GetBool("Allow_Tutorial_Infos", true) && DocumentHandler.Settings.IsFirstDocument)
                        {
                            // Fillable line counts are taken with a default WpPrintMargin. The
                            // hint needs an editable margin that is set, plus either a line count
                            // strictly between the 160x160 and A4 counts, or 111 to 119 characters
                            // per line. For example, 115 characters is enough whatever the line
                            // count.
                            if (!MarginEditor.IsReadOnly && !GeneralHelper.IsNull(MarginEditor.PrintMargin) && ((MarginEditor.PrintMargin.NumberOfLines > PageDimensions.PAGESIZE_160_X_160.GetNumberOfFillableLines(new WpPrintMargin())) && (MarginEditor.PrintMargin.NumberOfLines < PageDimensions.PAGESIZE_A4.GetNumberOfFillableLines(new WpPrintMargin())) || (MarginEditor.PrintMargin.FillCharactersPerLine > 110) && (MarginEditor.PrintMargin.FillCharactersPerLine < 120)))
                            {
                                var result = SynMessageBox.Show(L.GetString("HELP_GS_PRINT_MARGIN", PageDimensions.PAGESIZE_A4.GetNumberOfFillableLines(new WpPrintMargin()), PageDimensions.PAGESIZE_160_X_160.GetNumberOfFillableLines(new WpPrintMargin())), L.GetString("HELP_REPORTS_LAYOUT_A4"), SynMessageBoxButtons.OK, SynMessageBoxIcons.Warning);
                            }
                        }
                    }
                }
            }
            // These steps run on every margin change, whether or not the hint was shown.
            GroupBox54.Refresh();
            DocumentSignature.SetDataCollection(GetAcAccountingData());
        }

        #endregion Event handlers
    }
}
