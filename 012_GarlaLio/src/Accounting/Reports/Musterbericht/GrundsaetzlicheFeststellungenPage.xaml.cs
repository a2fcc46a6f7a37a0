/*
 * Sets this report page's title and default number, rewrites section tags on some rich text boxes
 * using the text of header blocks, and decides which section group boxes are printed. InitPage
 * drives the flow: LoadPage runs SetHeaderNumbers and wires title editing, then
 * UpdateSectionPrinting applies the print state of the section check boxes, and finally the hint
 * group box gets a mouse handler that shows a note. PrintType_OnValueChanged re-runs the print
 * update, and CheckBoxes_ValueChanged unlocks the rich text inside the group box named by a check
 * box's Tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using MinoTia;
using GarlaLio.Converters;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaction logic for GrundsaetzlicheFeststellungenPage.xaml
    /// </summary>
    public partial class GrundsaetzlicheFeststellungenPage : MusterberichtSubBasicPage
    {
        /// <summary>
        /// Extract number of the section
        /// </summary>
        /// <example>2.2.3</example>
        protected readonly Regex _sectionNumberExpandedExp;

        // Group: 0 = 2.2.3  _  1 = 2  _  2 = .2  _  3 = .3
        protected static string SectionNumberExpandedMatchPattern = @"(\d+)(\.\d+)?(\.\d+)?";

        /// <summary>
        /// The page is its own DataContext, so XAML bindings resolve against its properties; the
        /// regex is compiled once here and reused by every SetHeaderNumbers call.
        /// </summary>
        public GrundsaetzlicheFeststellungenPage() : base("Grundsätzliche Feststellungen", defaultNumber: 24)
        {
            InitializeComponent();
            DataContext = this;

            _sectionNumberExpandedExp = new Regex(SectionNumberExpandedMatchPattern, RegexOptions.Compiled);
        }

        public override void InitPage()
        {
            LoadPage();

            // Runs after LoadPage so the print state matches the check boxes as loaded.
            UpdateSectionPrinting();

            MakeMoveableElementResetable(PrintTypeGroupBox, "Hinweis", border_PreviewMouseDown);
        }


        public override void SetHeaderNumbers()
        {
            base.SetHeaderNumbers();

            // Replacement for header number control
            Dictionary<string, string> headerNumberDictionary = new Dictionary<string, string>();
            // Keys are rich text box names; values are names of the header TextBlocks whose text
            // supplies the new section number.
            headerNumberDictionary.Add("SP_2.1.5", "2.4.1.5");
            headerNumberDictionary.Add("SP_2.1.5.1", "2.4.1.5.1");

            // Only rich text boxes whose Name is a dictionary key are retagged.
            var richTextColllection = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(this).Where(richtextbox => headerNumberDictionary.ContainsKey(richtextbox.Name));

            foreach (var richText in richTextColllection)
            {
                var localRichText = richText;
                var fullTag = $"SP_{localRichText.Name}";
                var match = _sectionNumberExpandedExp.Match(fullTag);
                if (match.Success)
                {
                    // That example gives prefix "SP_SP_", section "2.1.5" and suffix ".1".
                    var prefix = fullTag.Substring(0, match.Index);
                    var section = fullTag.Substring(match.Index, match.Length);
                    var suffix = fullTag.Substring(match.Index + match.Length);

                    // Replace
                    var headerTextBlock = UIHelper.FindLogicalChildren<TextBlock>(this).Where(block => block.Name == headerNumberDictionary[localRichText.Name] && block.IsVisible).FirstOrDefault();
                    // If no visible header block is found, section is unchanged and the tag
                    // becomes "SP_" plus the name.
                    if (headerTextBlock != null)
                    {
                        var headerText = headerTextBlock.Text;
                        var sections = headerText.Split(new[] { "#" }, StringSplitOptions.None);
                        // Header text without "#" is used whole, e.g. "3" gives section
                        // "2.4.1.5.3.".
                        if (sections.Length == 1)
                        {
                            section = string.Concat("2.4.1.5.", sections[0], ".");
                        }
                        else
                        {
                            // With "#", only the part after the first "#" is kept, e.g. "a#b"
                            // gives "2.4.1.5.1.b#".
                            section = string.Concat("2.4.1.5.1.", sections[1], "#");
                        }
                    }

                    // For name "SP_2.1.5" and header text "3" the tag is "SP_SP_2.4.1.5.3.".
                    var newTag = prefix + section + suffix;
                    richText.SetValue(FrameworkContentElement.TagProperty, newTag);
                    richText.UpdateLayout();
                }
            }
        }

        protected void CheckBoxes_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            var checkBox = sender as SynRadioCheckBox;

            // Event is triggered when the element is created
            if (checkBox != null)
            {
                // The Tag holds the Name of the group box this check box controls.
                var tag = checkBox.Tag as string;

                if (!string.IsNullOrEmpty(tag))
                {
                    var groupBox = UIHelper.FindLogicalChildren<SynGroupBox>(this).FirstOrDefault(box => box.Name == tag);

                    if (groupBox != null)
                    {
                        // Only the first rich text box in that group box is unlocked, whether the
                        // check box was checked or unchecked.
                        var richText = UIHelper.FindLogicalChildren<SynRichTextBoxResetable>(groupBox).FirstOrDefault();

                        if (richText != null)
                        {
                            richText.IsReadOnly = false;
                            richText.BringIntoView();
                        }
                    }
                }
            }
        }

        private void border_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the preview event handled stops the mouse down from reaching the element
            // beneath, so the click only shows the note.
            e.Handled = true;
            SynMessageBox.Show("Grundlage für jegliche Tätigkeiten eines \r\nPrüfers sind immer die GoB. Daher wird hier explizit auf die GoB verwiesen, auch wenn dies nicht zwingend in den Berichten ausdrücklich vermerkt wird.", "Hinweis", SynMessageBoxButton.Ok, SynMessageBoxIcons.Information);
        }

        private void UpdateSectionPrinting()
        {
            // A checked box removes its group box from printing (None); unchecked prints it
            // (Both).
            if (SectionTenCheckBox.IsChecked)
                WpProperties.SetPrintType(SectionTenGroupBox, PrintType.None);
            else
                WpProperties.SetPrintType(SectionTenGroupBox, PrintType.Both);

            if (SectionElevenCheckBox.IsChecked)
                WpProperties.SetPrintType(SectionElevenGroupBox, PrintType.None);
            else
                WpProperties.SetPrintType(SectionElevenGroupBox, PrintType.Both);

            if (SectionTwelveCheckBox.IsChecked)
                WpProperties.SetPrintType(SectionTwelveGroupBox, PrintType.None);
            else
                WpProperties.SetPrintType(SectionTwelveGroupBox, PrintType.Both);

            if (SectionFifteenCheckBox.IsChecked)
                WpProperties.SetPrintType(SectionFifteenGroupBox, PrintType.None);
            else
                WpProperties.SetPrintType(SectionFifteenGroupBox, PrintType.Both);

            if (SectionSixteenCheckBox.IsChecked)
                WpProperties.SetPrintType(SectionSixteenGroupBox, PrintType.None);
            else
                WpProperties.SetPrintType(SectionSixteenGroupBox, PrintType.Both);

            if (SectionFourteenCheckBox.IsChecked)
                WpProperties.SetPrintType(SectionFourteenGroupBox, PrintType.None);
            else
                WpProperties.SetPrintType(SectionFourteenGroupBox, PrintType.Both);

            if (SectionThirteenCheckBox.IsChecked)
                WpProperties.SetPrintType(SectionThirteenGroupBox, PrintType.None);
            else
                WpProperties.SetPrintType(SectionThirteenGroupBox, PrintType.Both);
        }

        private void PrintType_OnValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e)
        {
            // Any print check box change re-applies the state of all seven sections.
            UpdateSectionPrinting();
        }

        #region Auto Generated
        /// <summary>
        /// Header numbers are set first, then title editing is registered on TitleLabel, then a
        /// delayed change notice for IsPageDirty is raised.
        /// </summary>
        public override void LoadPage()
        {
            SetHeaderNumbers();
            RegisterTitleEditing(new DelegateCommand(EditTitle), TitleLabel);
            DelayedNotifyPropertyChanged(() => IsPageDirty);
        }
        #endregion
    }
}
