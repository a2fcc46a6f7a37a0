using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using log4net;
using CommonServiceLocator;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MinoTia;
using GarlaLio.Controls;
using GarlaLio.Converters;
using GarlaLio.DataAccess;
using GarlaLio.Documents;
using GarlaLio.Events;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using Mix = MinoTia.MixHelper;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        #region Methods

        /// <summary>
        /// Removes the header number pattern, then prefixes the result with print-type codes only
        /// when bold checking is requested and the compared type is NotPrinted; a null or empty
        /// input returns an empty string.
        /// </summary>
        private static string FormatPageRangeHeader(string wpString, int? comparerPrintType, int? checkBoxValue, bool checkIfBold)
        {
            var retVal = string.Empty;
            if (!wpString.IsNullOrEmpty())
            {
                retVal = wpString.RegExReplace(WpSingleton.HeaderNumberPattern, string.Empty, RegexOptions.IgnoreCase);
                if (comparerPrintType.HasValue && checkIfBold && comparerPrintType == (int)PrintType.NotPrinted)
                {
                    if (checkBoxValue.HasValue)
                    {
                        // With a selection other than NotPrinted, both codes are emitted: comparer
                        // type, a line break, the selection, a double space, then the text.
                        if (checkBoxValue != (int)PrintType.NotPrinted)
                        {
                            var parts = new string[5];
                            parts[0] = comparerPrintType.ToString();
                            parts[1] = Mix.Constants.LineBreak;
                            parts[2] = checkBoxValue.ToString();
                            parts[3] = Mix.Constants.DoubleSpace;
                            parts[4] = retVal;
                            retVal = string.Concat(parts);
                            return retVal;
                        }
                    }
                    // With no selection, or a selection of NotPrinted, only the comparer type and
                    // a double space precede the text.
                    retVal = string.Concat(comparerPrintType.ToString(), Mix.Constants.DoubleSpace, retVal);
                }
            }
            return retVal;
        }

        public override bool HasOptimizedPrinting()
        {
            return true;
        }

        public override bool CanBePrinted()
        {
            var retVal = true;
            // Without a Musterbericht16300 document the page prints by default; with one, printing
            // follows IsBricht.
            var dox = (Musterbericht16300)this.Dox();
            if (dox != null)
            {
                var isBricht = dox.IsBricht();
                retVal = isBricht;
            }
            return retVal;
        }

        public override void PrePrint()
        {
            // Previous print marks are cleared and the radio boxes re-initialized first, so every
            // border below gets a fresh PrintType from the current selection.
            this.ResetOptimizedPrinting();
            this.InitializeRadioCheckBoxes();

            // Only group boxes tagged as a question block are marked here; free questions are
            // handled by SetPrintTypesOfFreifragen, which this method does not call.
            var allSynGroupBoxesOfFragen = this.FindLogicalChildren<SynGroupBox>().Where(sgb => sgb.Tag != null && sgb.Tag.ToString().IsEqualTo(Mix.Constants.IsFrage));
            foreach (var synGroupBox in allSynGroupBoxesOfFragen)
            {
                var borderToSetPrintType = synGroupBox.FindLogicalChildren<Border>().FirstOrDefault(b => b.Tag != null && b.Tag.ToString().IsEqualTo(Mix.Constants.IsFrageBorder));
                if (borderToSetPrintType != null)
                {
                    var synRadioCheckBoxTextForPrintTypeSelector = synGroupBox.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(scb => scb.Name != null && scb.Name.IsEqualTo("SynRadioCheckBoxTextForPrintTypeSelector"));
                    // A question block without a print-type selector is never printed, whatever
                    // its content.
                    if (synRadioCheckBoxTextForPrintTypeSelector == null)
                    {
                        borderToSetPrintType.Tag = PrintType.NotPrinted;
                    }
                    else if (string.Equals(synGroupBox.Name, Mix.Constants.FullPrintedFrage) || (synRadioCheckBoxTextForPrintTypeSelector.Content.ToString().Contains(Mix.Constants.Value11, StringComparison.Ordinal)) || (synRadioCheckBoxTextForPrintTypeSelector.Content.ToString().Contains("\u25CF", StringComparison.Ordinal)))
                    {
                        borderToSetPrintType.Tag = PrintType.FullPrinted;
                    }
                    else
                    {
                        // Any other selector content gives a partial print of the block.
                        borderToSetPrintType.Tag = PrintType.HalfPrinted;
                    }
                }
            }
            // Text blocks are marked last, after all question borders have their print type.
            this.SetPrintTypesOfTexte();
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

        internal void ApplyRichTextBoxDefaults(SynRichTextBoxResetable richTextBox)
        {
            richTextBox.AcceptsReturn = true;
            if (richTextBox.IsResettable())
            {
                richTextBox.DocWp();
            }
        }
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

        internal void InitializeRichTextBox(SynRichTextBox richTextBox)
        {
            richTextBox.AcceptsReturn = true;
            // Lines are cleared before DocWp so the box always starts empty, unlike
            // ApplyRichTextBoxDefaults, which resets only resettable boxes.
            richTextBox.CurrentDocumentP.Zeiles.Clear();
            richTextBox.DocWp();
        }
        #endregion

        #region Properties

        public MoveableItemInfoService MoveableItemInfoService
        {
            // The service is created on first access and reused afterwards.
            get { return moveableItemInfoService ?? (moveableItemInfoService = this.GetMoveableItemInfoService()); }
        }
        #endregion        
    }
}
