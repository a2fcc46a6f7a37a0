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
using Mix = GarlaLio.Accounting.Reports.Musterbericht.MixHelper;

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
            // Without a MusterberichtDocument the page prints by default; with one, printing
            // follows IsBricht.
            var dox = (MusterberichtDocument)this.Dox();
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

        internal void ApplyRichTextBoxDefaults(SynRichTextBoxResetable richTextBox)
        {
            richTextBox.AcceptsReturn = true;
            if (richTextBox.IsResettable())
            {
                richTextBox.DocWp();
            }
        }
        internal void InitializeRichTextBox(SynRichTextBox richTextBox)
        {
            richTextBox.AcceptsReturn = true;
            // Lines are cleared before DocWp so the box always starts empty, unlike
            // ApplyRichTextBoxDefaults, which resets only resettable boxes.
            richTextBox.Document.Blocks.Clear();
            richTextBox.DocWp();
        }
        #endregion

        #region Properties

        public MoveableItemInfoService MoveableItemInfoService
        {
            // The service is created on first access and reused afterwards.
            get { return moveableItemInfoService ?? (moveableItemInfoService = new MoveableItemInfoService(this)); }
        }
        #endregion        

        #region Called members this product holds under no name (plain, see the README)

        /// <summary>
        /// The report document of another product the page would print by; no document of this
        /// product is one, so the page prints by default.
        /// </summary>
        private MusterberichtDocument Dox()
        {
            return null;
        }

        /// <summary>
        /// The print marks PrePrint sets live on the borders' Tag and are all set again there.
        /// </summary>
        private void ResetOptimizedPrinting()
        {
        }

        /// <summary>
        /// No text block of this product's pages carries a print type of its own.
        /// </summary>
        private void SetPrintTypesOfTexte()
        {
        }

        #endregion
    }

    /// <summary>
    /// A report document of another product (see Dox); no document of this product is one.
    /// </summary>
    internal sealed class MusterberichtDocument
    {
        public bool IsBricht()
        {
            return true;
        }
    }

    /// <summary>
    /// Text and tag values the print marks of the model audit report use.
    /// </summary>
    internal static class MixHelper
    {
        internal static class Constants
        {
            public const string LineBreak = "\r\n";
            public const string DoubleSpace = "  ";
            public const string IsFrage = "IsFrage";
            public const string IsFrageBorder = "IsFrageBorder";
            public const string FullPrintedFrage = "FullPrintedFrage";
            public const string Value11 = "11";
        }
    }

    /// <summary>
    /// Calls of the model audit report pages on text boxes and strings, under the names they use.
    /// </summary>
    internal static class MusterberichtExtensions
    {
        /// <summary>Every SynRichTextBoxResetable can be reset (LoadOriginalText).</summary>
        public static bool IsResettable(this SynRichTextBoxResetable richTextBox) => true;

        /// <summary>Writes the shown document back as the stored value (SynRichTextBox.UpdateDocumentAsByte).</summary>
        public static void DocWp(this SynRichTextBox richTextBox) => SynRichTextBox.UpdateDocumentAsByte(richTextBox);

        public static bool IsNullOrEmpty(this string text) => string.IsNullOrEmpty(text);

        public static string RegExReplace(this string text, string pattern, string replacement, RegexOptions options) => Regex.Replace(text, pattern, replacement, options);

        public static bool IsEqualTo(this string text, string other) => string.Equals(text, other);

        public static bool ContainsIgnoreCase(this string text, string part) => text != null && text.IndexOf(part, StringComparison.OrdinalIgnoreCase) >= 0;

        public static bool EqualsOic(this string text, string other) => string.Equals(text, other, StringComparison.OrdinalIgnoreCase);

        /// <summary>Marks the group box with the print type for the export (WpProperties.PrintType).</summary>
        public static void ExportNumber(this SynGroupBox groupBox, PrintType printType) => WpProperties.SetPrintType(groupBox, printType);

        /// <summary>Sets the element's print type (WpProperties.PrintType).</summary>
        public static void SetPrintTypeByBool(this DependencyObject element, PrintType printType) => WpProperties.SetPrintType(element, printType);

        /// <summary>The field mark of a text block: its Tag, when it is of the type asked for.</summary>
        public static T GetFieldValue<T>(this Block block) => block.Tag is T value ? value : default(T);

        /// <summary>Null for a null, empty or blank text, else the text.</summary>
        public static string ReplaceEmptyByNull(this string text) => string.IsNullOrWhiteSpace(text) ? null : text;

        /// <summary>An encoded text of the program; the encoded table is not part of this build (StringPool).</summary>
        public static string Tx(this System.Windows.Markup.XmlLanguage language, int index) => Holders.StringPool.ReadPackedString(index);

        /// <summary>Folds a checked group box in.</summary>
        public static void CollapseCheckedGroupBox(this SynGroupBox groupBox)
        {
            if (groupBox.IsChecked)
                groupBox.IsUnfolded = false;
        }

        /// <summary>Whether both are the same radio box.</summary>
        public static bool IsEqual(this SynRadioCheckBox radioCheckBox, SynRadioCheckBox other) => ReferenceEquals(radioCheckBox, other);

        /// <summary>Sets the element's print type (WpProperties.PrintType).</summary>
        public static void SetPrintType(this DependencyObject element, PrintType printType) => WpProperties.SetPrintType(element, printType);

        /// <summary>Same as SetPrintTypeByBool.</summary>
        public static void SetBindingPrintType(this DependencyObject element, PrintType printType) => WpProperties.SetPrintType(element, printType);
    }

    /// <summary>Tag values of the print type radio boxes.</summary>
    internal static class PrintTypeHelper
    {
        /// <summary>The tag of a radio box whose choice makes the print type invalid.</summary>
        public const string InvalidTag = "Invalid";
    }
}
