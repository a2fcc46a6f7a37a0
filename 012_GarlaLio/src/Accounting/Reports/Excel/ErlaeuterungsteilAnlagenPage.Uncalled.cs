/*
 * Renumbers the attachment sections of the page's moveable region, storing a running number on
 * each section with a ticked option and clearing it on the rest.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MinoTia.Moveable;
using GarlaLio.Accounting.Reports.Musterbericht;
using GarlaLio.Converters;
using GarlaLio.Documents;
using GarlaLio.Models.Entities;
using MinoTia;

namespace GarlaLio.Accounting.Reports.Excel
{
    public partial class ErlaeuterungsteilAnlagenPage
    {
        public void ReNumberAttachments()
        {
            // Numbers only sections with a checked option, in the order of the region's children.
            // For example, sections checked, unchecked, checked get 1, empty, 2.
            int intAttachmentNumber = 0;

            // Only direct children of the region that are movable group boxes are visited; any
            // other children keep their existing attachment number.
            foreach (var sgb in this.moveableRegion.Children.OfType<SynMoveableGroupBox>())
            {
                var anyChecked = UIHelper.FindLogicalChildren<SynRadioCheckBox>(sgb).Any(x => x.IsChecked == true);
                if (anyChecked)
                {
                    // The counter is raised before it is stored, so the first ticked section gets
                    // 1, not 0.
                    intAttachmentNumber += 1;
                    sgb?.SetValue(EFLetter.AttachmentNrPropertyKey, intAttachmentNumber);
                }
                else
                {
                    // An unticked section gets an empty string instead of a number, so this
                    // property may hold either an int or a string.
                    sgb?.SetValue(EFLetter.AttachmentNrPropertyKey, string.Empty);
                }
            }
        }

    }
}
