/*
 * Sets up a WPF document page. It may relabel captions, runs the base setup, and attaches handlers
 * to the radio-check boxes and text boxes it finds. It also collects two groups of radio-check
 * boxes by their Tag, compares one check box with the stored tax-type setting, and raises a
 * result-changed notification. RefreshResult recomputes section visibility and raises the same
 * notification, with a debug log line before and after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Holders;
using MinoTia;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents
{
    /// <summary>
    /// Page for GroessenKlassePage.xaml
    /// </summary>
    public partial class GroessenKlassePage : WpBasicPage
    {
        /// <summary>
        /// Texts change only when the current context's CompanyTypeSK191 flag is set; otherwise the
        /// texts already on the page stay.
        /// </summary>
        private void SetLabelTexts()
        {
            if (ProgramContext.GetCurrentContext().CompanyTypeSK191)
            {
                SixthLabel.Text = StringPool.ReadPackedString(248099);
                TitleTextBlock.Text = StringPool.ReadPackedString(248124);
            }
        }

        public override void InitPage()
        {
            // Labels are relabelled before the base InitPage runs, which may depend on their text.
            SetLabelTexts();
            base.InitPage();
            SetOptionCaptions();
            RefreshResultLabels();
            // Handlers go on every radio-check box and text box among the logical children, except
            // the text box named DocumentpageInfoTB.
            var allicons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();
            allicons.ForEach(AttachRadioCheckBoxHandler);
            var alltextboxes = UIHelper.FindLogicalChildren<TextBox>(this).Where(p => p.Name != "DocumentpageInfoTB").ToList();
            alltextboxes.ForEach(AttachTextBoxHandler);

            // Each list is filled only while it is empty, so calling InitPage again does not add
            // duplicate entries.
            if (!HeightCheckBoxes.Any())
            {
                HeightCheckBoxes.AddRange(UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(
                    p => Convert.ToString(p.Tag) == ETaxtype.HasSalesTax.GetDescription()).ToList());
            }

            if (!WidthCheckBoxes.Any())
            {
                WidthCheckBoxes.AddRange(UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(
                    p => Convert.ToString(p.Tag) == ETaxtype.HasVat.GetDescription()).ToList());
            }

            bool? taxtype = ProgramContext.GetCurrentContext().Settings.TaxTypeID;
            // If the setting and the check box disagree, the box gets an embedded value chosen by
            // its current state, and then section visibility is recomputed.
            if (taxtype.Value != FifthFirstCheckBox.IsChecked)
            {
                if (!FifthFirstCheckBox.IsChecked)
                {
                    FifthFirstCheckBox.IsChecked = EmbeddedData.ReadInt32(58356) != 0;
                }
                else
                {
                    FifthFirstCheckBox.IsChecked = EmbeddedData.ReadInt32(58360) != 0;
                }
                UpdateSectionVisibility();
            }

            // Raised on every call, even when nothing was changed above.
            ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        private void SetOptionCaptions()
        {
            // When the current mandant is active, all three options get the same caption.
            bool? isActive = CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext()).IsActive;
            if (isActive.Value)
            {
                FourthOptionRadioBox.Content = StringPool.ReadPackedString(247887);
                GroupTwoDirectBox.Content = StringPool.ReadPackedString(247887);
                GroupThreeDirectBox.Content = StringPool.ReadPackedString(247887);
            }
        }

        public override void RefreshResult()
        {
            Logger.Debug(string.Format(StringPool.ReadPackedString(248215), this.GetType().Name));
            UpdateSectionVisibility();
            ResultChangedRaiser.RaiseResultChangedEvent(this);
            Logger.Debug(string.Format(StringPool.ReadPackedString(248310), this.GetType().Name));
        }
    }
}
