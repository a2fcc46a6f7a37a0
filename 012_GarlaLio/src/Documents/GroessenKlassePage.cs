using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DomainBaseWpf;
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
        private void SetLabelTexts()
        {
            if (Holder0103.GetCurrentContext().CompanyTypeSK191)
            {
                SixthLabel.Text = StringPool.ReadPackedString(248099);
                TitleTextBlock.Text = StringPool.ReadPackedString(248124);
            }
        }

        public override void InitPage()
        {
            // Labels are relabelled before InitForm runs, which may depend on their text.
            SetLabelTexts();
            InitForm(this);
            SetOptionCaptions();
            RefreshResultLabels();
            var allicons = UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList();
            allicons.ForEach(AttachRadioCheckBoxHandler);
            // The page info text box is excluded so it gets no input handler.
            var alltextboxes = UIHelper.FindLogicalChildren<TextBox>(this).Where(p => p.Name != "DocumentpageInfoTB").ToList();
            alltextboxes.ForEach(AttachTextBoxHandler);

            // The lists are filled only while empty, so repeated InitPage calls do not add the
            // same boxes twice.
            if (!HeightCheckBoxes.Any())
            {
                HeightCheckBoxes.AddRange(UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(
                    p => p.Tag.ToStr() == ETaxtype.HasSalesTax.GetDescription()).ToList());
            }

            if (!WidthCheckBoxes.Any())
            {
                WidthCheckBoxes.AddRange(UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).Where(
                    p => p.Tag.ToStr() == ETaxtype.HasVat.GetDescription()).ToList());
            }

            bool? taxtype = Holder0103.GetCurrentContext().Settings.TaxTypeID;
            // The checkbox is corrected only when it differs from the settings value; .Value
            // assumes TaxTypeID is set and throws if it is null.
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
                // Visibility depends on the checkbox state, so it is recomputed only after a
                // change.
                UpdateSectionVisibility();
            }

            TokenHolder.Activate(this);
        }

        private void SetOptionCaptions()
        {
            bool? isActive = SharedHolder0603.GetPageState(Holder0103.GetCurrentContext()).IsActive;
            // .Value throws if the page state has no IsActive value.
            if (isActive.Value)
            {
                FourthOptionRadioBox.Content = StringPool.ReadPackedString(247887);
                GroupTwoDirectBox.Content = StringPool.ReadPackedString(247887);
                GroupThreeDirectBox.Content = StringPool.ReadPackedString(247887);
            }
        }

        public override void RefreshResult()
        {
            Logger.Debug(string.Format(StringPool.ReadPackedString(248215), this.CurrentClassName()));
            UpdateSectionVisibility();
            TokenHolder.Deactivate(this);
            Logger.Debug(string.Format(StringPool.ReadPackedString(248310), this.CurrentClassName()));
        }

        /// <summary>
        /// Derives the adjusted current and prior-year totals from the page's parsed total, and the
        /// revenue pair, then writes them as text into the result boxes.
        /// </summary>
        void UpdateCalculatedSizes()
        {
            CalculatedValue umsatzSteuern19, umsatzSteuern7, umsatzSteuern16, umsatzSteuern10, umsatzSteuernOhneSteuer;

            double? totdbl = this.TryParseDouble();
            // When the total does not parse, both total boxes keep their old text and only the
            // revenue block further down runs.
            if (totdbl != null)
            {
                umsatzSteuern19 = this.GetCalculatedValue(EmbeddedData.ReadInt32(58396));
                umsatzSteuern7 = this.GetCalculatedValue(EmbeddedData.ReadInt32(58400));
                umsatzSteuernOhneSteuer = this.GetCalculatedValue(EmbeddedData.ReadInt32(58404));
                umsatzSteuern16 = this.GetCalculatedValue(EmbeddedData.ReadInt32(58408));
                umsatzSteuern10 = this.GetCalculatedValue(EmbeddedData.ReadInt32(58412));

                double? currentTotal = this.TryParseDouble();
                double? previousTotal = null;

                if (umsatzSteuern10 != null)
                {
                    if (umsatzSteuern10.GetValueAsDouble().HasValue)
                    {
                        // The prior-year total exists only when this value has a value, so without
                        // it no prior-year deduction below applies and the prior-year box is left
                        // unchanged.
                        previousTotal = umsatzSteuern10.PreviousValue.Value;
                    }
                }

                // Comparing against SharedHolder0322.Entity marks an item as absent; each of the
                // four deductions below follows the same pattern and is skipped for such an item.
                if (umsatzSteuern19 != SharedHolder0322.Entity)
                {
                    // The current value is deducted only when its rounded amount exceeds the
                    // configured threshold, while the prior-year value is deducted whenever both
                    // prior values exist, so the two years can be adjusted differently.
                    if (Math.Round(umsatzSteuern19.Value) > EmbeddedData.ReadDouble(58416))
                        currentTotal = currentTotal - umsatzSteuern19.Value;

                    if (previousTotal.HasValue && umsatzSteuern19.PreviousValue.HasValue)
                        previousTotal = previousTotal - umsatzSteuern19.PreviousValue.Value;
                }

                if (umsatzSteuern7 != SharedHolder0322.Entity)
                {
                    if (Math.Round(umsatzSteuern7.Value) > EmbeddedData.ReadDouble(58424))
                        currentTotal = currentTotal - umsatzSteuern7.Value;

                    if (previousTotal.HasValue && umsatzSteuern7.PreviousValue.HasValue)
                        previousTotal = previousTotal - umsatzSteuern7.PreviousValue.Value;
                }

                if (umsatzSteuernOhneSteuer != SharedHolder0322.Entity)
                {
                    if (Math.Round(umsatzSteuernOhneSteuer.Value) > EmbeddedData.ReadDouble(58432))
                        currentTotal = currentTotal - umsatzSteuernOhneSteuer.Value;

                    if (previousTotal.HasValue && umsatzSteuernOhneSteuer.PreviousValue.HasValue)
                        previousTotal = previousTotal - umsatzSteuernOhneSteuer.PreviousValue.Value;
                }

                if (umsatzSteuern16 != SharedHolder0322.Entity)
                {
                    if (Math.Round(umsatzSteuern16.Value) > EmbeddedData.ReadDouble(58440))
                        currentTotal = currentTotal - umsatzSteuern16.Value;

                    if (previousTotal.HasValue && umsatzSteuern16.PreviousValue.HasValue)
                        previousTotal = previousTotal - umsatzSteuern16.PreviousValue.Value;
                }

                // currentTotal can only be null here if the parse in the previous step returned
                // null, so the box is normally written after a successful parse.
                if (currentTotal.HasValue)
                {
                    FirstGroupThirdBox.Text = string.Format(StringPool.ReadPackedString(105484), currentTotal.Value);
                }

                if (previousTotal.HasValue)
                {
                    FirstGroupSecondBox.Text = string.Format(StringPool.ReadPackedString(105484), previousTotal.Value);
                }
            }

            // Revenue is computed whether or not the total parsed, so the revenue boxes can
            // refresh on their own.
            CalculatedValue umsatz = this.GetCalculatedValue(EmbeddedData.ReadInt32(58448));
            if (umsatz != SharedHolder0322.Entity)
            {
                SecondGroupThirdBox.Text = string.Format(StringPool.ReadPackedString(105484), umsatz.Value);
                if (umsatz.PreviousValue.HasValue)
                {
                    SecondGroupSecondBox.Text = string.Format(StringPool.ReadPackedString(105484), umsatz.PreviousValue.Value);
                }
            }
        }
    }
}
