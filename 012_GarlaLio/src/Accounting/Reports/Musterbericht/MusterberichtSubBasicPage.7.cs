using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MinoTia;
using MinoTia.Moveable;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers.Freifragen;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        #region XML Auflösung

        /// <summary>
        /// Runs after the print XML has been built. It collects the paths of the passages to clean,
        /// then removes the start and end markers from their text in place, changing the given
        /// document.
        /// </summary>
        public override void OnPrintingXmlCreated(XmlNode documentRoot)
        {
            List<string> xmlNodesToCheck = XmlHelper.GetListOfStringNodesToCheckInsteadOf0();

            //--------------------------------------------- 26 %
            var parent = string.Empty;
            // GetPageToEvaluete is called only after IsPageInUseToEvaluete has confirmed the rule
            // for this key and status, so .Value is read only for a rule that is in use.
            if (IsPageInUseToEvaluete(TextBausteineRulesString, nameof(Constants.TextBausteine.MB_26), Constants.Status.Use))
            {
                parent = GetPageToEvaluete(TextBausteineRulesString, nameof(Constants.TextBausteine.MB_26), Constants.Status.Use).Value;
            }

            // The path is added only when the rule is in use and also yields a non-empty value. A
            // rule that is in use but has an empty value adds nothing.
            if (!string.IsNullOrEmpty(parent))
            {
                xmlNodesToCheck.Add(GetPath("(26)"));
            }

            //--------------------------------------------- 23 %
            parent = string.Empty;
            if (IsPageInUseToEvaluete(TextBausteineRulesString, nameof(Constants.TextBausteine.MB_23), Constants.Status.Use))
            {
                parent = GetPageToEvaluete(TextBausteineRulesString, nameof(Constants.TextBausteine.MB_23), Constants.Status.Use).Value;
            }

            if (!string.IsNullOrEmpty(parent))
            {
                xmlNodesToCheck.Add(GetPath("(23)"));
            }

            //--------------------------------------------- EU6 23 %
            parent = string.Empty;
            if (IsPageInUseToEvaluete(TextBausteineRulesString, nameof(Constants.TextBausteine.MB_23EU), Constants.Status.Use))
            {
                parent = GetPageToEvaluete(TextBausteineRulesString, nameof(Constants.TextBausteine.MB_23EU), Constants.Status.Use).Value;
            }

            if (!string.IsNullOrEmpty(parent))
            {
                xmlNodesToCheck.Add(GetPath("(23. EU)"));
            }

            // The list holds the default paths from XmlHelper plus the paths added above for
            // passages in use. A path listed twice is processed twice, which does no harm, because
            // the markers are gone after the first pass.
            foreach (var path1 in xmlNodesToCheck)
            {

                var nodesToCheck = documentRoot.SelectNodes(path1);
                // SelectNodes can yield null; a path that matches nothing is simply passed over.
                if (nodesToCheck != null)
                {
                    foreach (var f in nodesToCheck)
                    {
                        // Any failure on one node is swallowed, so a single bad node never stops
                        // the cleanup of the other nodes or the printing as a whole.
                        try
                        {
                            var node = f as XmlNode;
                            var pathNode = node != null ? node.FirstChild : null;
                            // Only the first child is looked at, and only when it is a text node.
                            // Passages whose text sits deeper, or after an element, are skipped
                            // without change.
                            if (pathNode == null || pathNode.NodeType != XmlNodeType.Text)
                            {
                                continue;
                            }

                            var text = pathNode.Value;
                            if (text.StartsWith("FF0000", StringComparison.OrdinalIgnoreCase))
                            {
                                if (text.EndsWith("FF0FFF", StringComparison.OrdinalIgnoreCase))
                                {
                                    // Only text that both starts with "FF0000" and ends with
                                    // "FF0FFF" is cut, so a node carrying just one marker is left
                                    // as it is. Six characters are removed from each end, so
                                    // "FF0000abcFF0FFF" (15 characters) becomes "abc" (15 - 12 =
                                    // 3). A text of exactly "FF0000FF0FFF" becomes empty.
                                    text = text.Substring(6, text.Length - 12);
                                    pathNode.Value = text;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }


        #endregion

        #region Themen/Inhaltsverzeichnis

        /// <summary>
        /// Fügt die Richtextbox den Themen hinzu
        /// </summary>
        private void ApplyResetableTextSettings(SynRichTextBoxResetable richTextBox)
        {
            // Only a text box with a chapter number above zero is passed as a chapter; others are
            // still handed to AddTopic with false.
            AddTopic(this, richTextBox, richTextBox.ChapterNumber > 0);
        }

        private void ApplyRegionSettings(MoveableRegion moveableRegion)
        {
            // No second argument is passed, so visibility is decided from the region alone.
            ApplyRowVisibility(moveableRegion, null);
        }

        private bool ShouldShowFrame(Frame sender)
        {
            // The frame is shown according to the result of the topic-remove check for this page.
            return SynRichTextBox_Topic_Remove(this, sender);
        }

        #endregion

        [Serializable]
        internal sealed partial class DelegateCache
        {
            public static Func<Grid, bool> GridVisibilityCheck;
            public static Func<TextBlock, bool> TextBlockEnabledCheck;
            public static Func<TextBlock, bool> TextBlockLabelCheck;
            public static Func<SynRadioCheckBox, bool> RadioCheckedCheck;
            public static Func<MoveableRegion, bool> RegionActiveCheck;
            public static Func<MoveableRegion, bool> RegionEnabledCheck;
            public static Func<SynGroupBox, bool> GroupBoxVisibleCheck;
            public static Func<SynRichTextBox, bool> RichTextFilledCheck;
            public static Func<Border, bool> BorderVisibleCheck;
            public static Func<SynRichTextBoxResetable, bool> ResetableTextFilledCheck;
            public static Func<MusterberichtJaNeinQT, MoveableRegion> AnswerRegionSelector;
            public static Func<MusterberichtJaNeinQT, bool> AnswerIsYesCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionOneCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionTwoCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionThreeCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionFourCheck;
            public static Func<SynGroupBox, bool> GroupBoxSelectedCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionFiveCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionSixCheck;
            public static Func<SynGroupBox, bool> GroupBoxMarkedCheck;
            public static Func<SynGroupBox, bool> GroupBoxEnabledCheck;
            public static Func<TextBlock, bool> TextBlockTextCheck;
            public static Func<TextBlock, bool> TextBlockHeaderCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionSevenCheck;
            public static Func<TextBlock, bool> TextBlockNoteCheck;
            public static Func<SynGroupBox, bool> GroupBoxRequiredCheck;
            public static Func<Border, bool> BorderActiveCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionEightCheck;
            public static Func<SynGroupBox, bool> GroupBoxCheckedCheck;
            public static Func<Border, bool> BorderSelectedCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionNineCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionTenCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionElevenCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionTwelveCheck;
            public static Func<SynRadioCheckBox, bool> RadioOptionThirteenCheck;

            public static readonly DelegateCache SharedInstance = new DelegateCache();

            internal bool IsGridTagged(Grid grid)
            {
                return grid.Name == "GridTag";
            }

            internal bool IsTextBlockTagged(TextBlock textBlock)
            {
                return textBlock.Name == "TextBlockTag";
            }

            internal bool IsTextBlockMarked(TextBlock textBlock)
            {
                return textBlock.Name == "TextBlockMark";
            }

            internal bool IsRadioOptionValid(SynRadioCheckBox radioCheckBox)
            {
                // A box with no group name never matches, even if the current group name is also
                // empty.
                return !string.IsNullOrEmpty(radioCheckBox.GroupName)
                    && string.Equals(radioCheckBox.GroupName, MbCommon.CurrentGroupName, StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsRegionTagged(MoveableRegion region)
            {
                return region.Name == "RegionTag";
            }

            internal bool IsRegionVisible(MoveableRegion region)
            {
                return region.IsVisible;
            }

            internal bool HasGroupBoxContent(SynGroupBox groupBox)
            {
                return groupBox.Title != null && groupBox.Title.Length > 0;
            }

            internal bool IsRichTextTagged(SynRichTextBox richTextBox)
            {
                return richTextBox.Name == "RichTextTag";
            }

            internal bool IsBorderTagged(Border border)
            {
                return border.Name == "BorderTag";
            }

            internal bool IsResetableTextTagged(SynRichTextBoxResetable richTextBox)
            {
                return richTextBox.Name == "ResetableTextTag";
            }

            internal MoveableRegion GetAnswerRegion(MusterberichtJaNeinQT question)
            {
                return question.Region;
            }

            internal bool IsAnswerYes(MusterberichtJaNeinQT question)
            {
                return JaNeinHelper.GetAnswer(question) == JaNeinAnswer.Ja;
            }

            internal bool IsRadioOptionSelected(SynRadioCheckBox radioCheckBox)
            {
                // Here the group is compared with the fixed text "GroupName", not with the current
                // group.
                return radioCheckBox.IsChecked
                    && !string.IsNullOrEmpty(radioCheckBox.GroupName)
                    && string.Equals(radioCheckBox.GroupName, "GroupName", StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsRadioEnabled(SynRadioCheckBox radioCheckBox)
            {
                return radioCheckBox.IsChecked;
            }

            internal bool IsRadioNamedOption(SynRadioCheckBox radioCheckBox)
            {
                return string.Equals(radioCheckBox.GroupName, MbCommon.CurrentGroupName, StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsGroupBoxSelected(SynGroupBox groupBox)
            {
                // The match is case-sensitive, and Name must not be null.
                return groupBox.Name.StartsWith("GroupBoxPrefix")
                    && !groupBox.Name.Contains("GroupBoxExclude");
            }

            internal bool IsRadioOptionActive(SynRadioCheckBox radioCheckBox)
            {
                // The box must be checked and belong either to the fixed group "GroupName" or to
                // the current group.
                return radioCheckBox.IsChecked
                    && (string.Equals(radioCheckBox.GroupName, "GroupName", StringComparison.OrdinalIgnoreCase)
                        || string.Equals(radioCheckBox.GroupName, MbCommon.CurrentGroupName, StringComparison.OrdinalIgnoreCase));
            }

            internal bool IsRadioOptionVisible(SynRadioCheckBox radioCheckBox)
            {
                return radioCheckBox.IsChecked;
            }

            internal bool IsGroupBoxYes(SynGroupBox groupBox)
            {
                return JaNeinHelper.GetAnswer(groupBox) == JaNeinAnswer.Ja;
            }

            internal bool IsGroupBoxFlagged(SynGroupBox groupBox)
            {
                // Both conditions must hold: a checked but disabled box does not count.
                return groupBox.IsEnabled && groupBox.IsChecked;
            }

            internal bool IsTextBlockYes(TextBlock textBlock)
            {
                return textBlock.Name.StartsWith("TextBlockPrefix")
                    && JaNeinHelper.GetAnswer(textBlock) == JaNeinAnswer.Ja;
            }
        }
    }
}
