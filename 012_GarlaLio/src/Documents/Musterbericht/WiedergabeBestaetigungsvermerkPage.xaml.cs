/*
 * Page for chapter 9, keyed "WiedergabeBestaetigungsvermerk", with attachments enabled in its
 * export options. After each checkbox change it counts the checked closing-remark boxes and shows
 * a warning when more than one is checked.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MinoTia;

namespace GarlaLio.Documents.Musterbericht
{
    public partial class WiedergabeBestaetigungsvermerkPage : MusterberichtSubBasicPage
    {
        public WiedergabeBestaetigungsvermerkPage()
            : base("WiedergabeBestaetigungsvermerk")
        {
            InitializeComponent();

            ExportOptions.ShowAttachments = true;

            this.KapitelNummer = 9;
        }

        protected override void CheckBoxValueChanged(object sender, RoutedEventArgs e)
        {
            // The base handler runs first, so the count below sees the box state after the base
            // has processed the change.
            base.CheckBoxValueChanged(sender, e);

            // Only SynRadioCheckBox logical children whose names start with "scbBestaetigung_" and
            // whose IsChecked is true are counted. With two checked, the count is 2 and the
            // warning appears, but no checkbox is changed.
            var numberOfSelectedSchlussbemerkung = this.FindLogicalChildren<SynRadioCheckBox>().Count(cb => cb.Name.StartsWith("scbBestaetigung_") && cb.IsChecked == true);
            if (numberOfSelectedSchlussbemerkung > 1)
            {
                SynMessageBox.Show("Vorsicht: es ist mehr als eine Schlussbemerkung ausgewählt.", "Warnung", SynMessageBoxButtons.OK, SynMessageBoxIcons.Exclamation);
            }
        }
    }
}
