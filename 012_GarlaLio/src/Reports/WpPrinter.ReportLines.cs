/*
 * Builds printer command text by appending pieces of pooled strings to a caller-supplied
 * StringBuilder. AppendReportLine can write a tray-selection line and then a label template line.
 * Each of these lines picks one of three fragment sets by comparing a selector string against
 * pooled ids 86640, 86054 and 86073. AppendLabel builds the label fragment for both other methods:
 * AppendReportLine has it write into a scratch buffer, and AppendSection has it write straight
 * into output. No state is kept between calls; the only thing the methods share is the output
 * builder passed in.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Holders;

namespace GarlaLio.Reports {
    public partial class WpPrinter {
        /// <summary>
        /// Appends up to two lines to output, and each one ends with pooled string 87633. Only
        /// copies.HasValue is read from copies, never its number.
        /// </summary>
        private void AppendReportLine(float pageHeight, bool isLandscape, string label, bool centerLabel, int? copies, bool addTraySelection, string trayCommand, string templateMode, string trayNumber, StringBuilder output, bool requireTemplate, bool useAlternateSecondLine) {
            if (addTraySelection) {
                StringBuilder drawerNumberLine = new StringBuilder(StringPool.ReadPackedString(86631));
                string drawerNumberString = StringPool.ReadPackedString(86073);
                // A tray number is used only when it matches one of the three pooled selectors
                // exactly. Otherwise the selector stays at 86073, unless isLandscape is set, which
                // forces 86640. For example, trayNumber null with isLandscape true takes the 86640
                // branch.
                bool trayNumberIsValid = !string.IsNullOrEmpty(trayNumber)
                    && (string.Equals(trayNumber, StringPool.ReadPackedString(86640))
                        || string.Equals(trayNumber, StringPool.ReadPackedString(86054))
                        || string.Equals(trayNumber, StringPool.ReadPackedString(86073)));
                if (trayNumberIsValid) {
                    drawerNumberString = trayNumber;
                } else if (isLandscape) {
                    drawerNumberString = StringPool.ReadPackedString(86640);
                }
                // In every branch, trayCommand sits between a prefix and suffix pair chosen by the
                // selector, and the final else covers the 86073 default.
                if (string.Equals(drawerNumberString, StringPool.ReadPackedString(86640))) {
                    drawerNumberLine.Append(StringPool.ReadPackedString(86655)).Append(trayCommand).Append(StringPool.ReadPackedString(86801));
                } else if (string.Equals(drawerNumberString, StringPool.ReadPackedString(86054))) {
                    drawerNumberLine.Append(StringPool.ReadPackedString(86979)).Append(trayCommand).Append(StringPool.ReadPackedString(87147));
                } else {
                    drawerNumberLine.Append(StringPool.ReadPackedString(87307)).Append(trayCommand).Append(StringPool.ReadPackedString(87491));
                }
                output.Append(drawerNumberLine).Append(StringPool.ReadPackedString(87633));
            }
            // This check accepts an empty templateMode, or one equal to 86054 or 86073. Those two
            // comparisons use a StringComparison read from embedded data, so case handling depends
            // on that stored value. A templateMode equal only to 86640 skips the label line.
            if (string.IsNullOrEmpty(templateMode)
                || (string.Equals(StringPool.ReadPackedString(86054), templateMode, (StringComparison)EmbeddedData.ReadInt32(19780))
                || string.Equals(StringPool.ReadPackedString(86073), templateMode, (StringComparison)EmbeddedData.ReadInt32(19784)))) {
                // A label line needs label text, or centerLabel together with a copies value.
                if (!string.IsNullOrEmpty(label)
                    || (centerLabel && copies.HasValue)) {
                    // requireTemplate blocks only the case where templateMode is empty; a
                    // non-empty accepted mode still proceeds.
                    if (!(string.IsNullOrEmpty(templateMode) && requireTemplate)) {
                        StringBuilder sbBarcodeReceiptTemplate = new StringBuilder(StringPool.ReadPackedString(86631));
                        string drawerNumberString = StringPool.ReadPackedString(86073);
                        StringBuilder barcodeString = new StringBuilder();
                        AppendLabel(
                            label,
                            centerLabel,
                            barcodeString);
                        // This uses plain ordinal equality, unlike the check above. A templateMode
                        // accepted there only through the stored comparison keeps the 86073
                        // default here.
                        if (!string.IsNullOrEmpty(templateMode)) {
                            if (string.Equals(templateMode, StringPool.ReadPackedString(86054))
                                || string.Equals(templateMode, StringPool.ReadPackedString(86073))) {
                                drawerNumberString = templateMode;
                            }
                        }
                        // Each branch writes a head fragment, then 87699 or 87714 depending on
                        // useAlternateSecondLine, then the label text between that branch's wrap
                        // fragments.
                        if (string.Equals(drawerNumberString, StringPool.ReadPackedString(86640))) {
                            sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87644));
                            if (useAlternateSecondLine) {
                                sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87699));
                            } else {
                                sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87714));
                            }
                            sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87729)).Append(barcodeString).Append(StringPool.ReadPackedString(87850));
                        } else if (string.Equals(drawerNumberString, StringPool.ReadPackedString(86054))) {
                            sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87909));
                            if (useAlternateSecondLine) {
                                sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87699));
                            } else {
                                sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87714));
                            }
                            sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87982)).Append(barcodeString).Append(StringPool.ReadPackedString(88109));
                        } else {
                            sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(88150));
                            if (useAlternateSecondLine) {
                                sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87699));
                            } else {
                                sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(87714));
                            }
                            sbBarcodeReceiptTemplate.Append(StringPool.ReadPackedString(88241)).Append(barcodeString).Append(StringPool.ReadPackedString(88366));
                        }
                        output.Append(sbBarcodeReceiptTemplate).Append(StringPool.ReadPackedString(87633));
                    }
                }
            }
        }

        /// <summary>
        /// An empty label with centerLabel set writes only 88389. A non-empty label is wrapped in
        /// 88416 and 86011 whatever centerLabel is. An empty label without centerLabel writes
        /// nothing.
        /// </summary>
        private void AppendLabel(string label, bool centerLabel, StringBuilder output) {
            if (string.IsNullOrEmpty(label) && centerLabel) {
                output.Append(StringPool.ReadPackedString(88389));
            }
            if (!string.IsNullOrEmpty(label)) {
                output.Append(StringPool.ReadPackedString(88416)).Append(label)
                    .Append(StringPool.ReadPackedString(86011));
            }
        }

        private void AppendSection(string sectionName, string label, bool centerLabel, string templateMode, StringBuilder output) {
            // Each flag compares templateMode with a pooled value, using a comparison mode from
            // embedded data. When neither flag matches, nothing at all is appended.
            bool shouldAddA4ReceiptBarcode = string.Equals(StringPool.ReadPackedString(89124), templateMode, (StringComparison)EmbeddedData.ReadInt32(19812));
            bool shouldAddThankYouTemplate = string.Equals(StringPool.ReadPackedString(89149), templateMode, (StringComparison)EmbeddedData.ReadInt32(19816));
            if (!shouldAddA4ReceiptBarcode && !shouldAddThankYouTemplate) {
                return;
            }

            // The section header puts sectionName between 88468 and 88549, followed by the fixed
            // fragments 89172 and 89273.
            output.Append(StringPool.ReadPackedString(88468))
                .Append(sectionName).Append(StringPool.ReadPackedString(88549));
            output.Append(StringPool.ReadPackedString(89172)).Append(StringPool.ReadPackedString(89273));

            // The 89124 mode puts the label before the middle fragment 89360, while the 89149 mode
            // puts it after.
            if (shouldAddA4ReceiptBarcode) {
                AppendLabel(
                    label,
                    centerLabel,
                    output);
            }

            output.Append(StringPool.ReadPackedString(89360));

            if (shouldAddThankYouTemplate) {
                AppendLabel(
                    label,
                    centerLabel,
                    output);
            }

            // The closing fragment is always written once the header has been written.
            output.Append(StringPool.ReadPackedString(89455));
        }
    }
}
