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
            // The box is passed as a chapter only when the page has a chapter number above zero;
            // others are still handed to AddTopic with false.
            AddTopic(this, richTextBox, KapitelNummer > 0);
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

        #region Called members this product holds under no name (plain, see the README)

        /// <summary>
        /// The rules of the text modules; no rule is stored anywhere in this product, so it is empty.
        /// </summary>
        protected string TextBausteineRulesString { get; set; } = string.Empty;

        /// <summary>
        /// Whether the rules name the text module; empty rules name none.
        /// </summary>
        protected bool IsPageInUseToEvaluete(string rules, string textBaustein, Constants.Status status)
        {
            return !string.IsNullOrEmpty(rules) && rules.Contains(textBaustein);
        }

        /// <summary>
        /// The rules that name the text module, keyed by it.
        /// </summary>
        protected KeyValuePair<string, string> GetPageToEvaluete(string rules, string textBaustein, Constants.Status status)
        {
            return new KeyValuePair<string, string>(textBaustein, rules);
        }

        /// <summary>
        /// The XPath of the text nodes that carry the given passage mark.
        /// </summary>
        protected static string GetPath(string mark)
        {
            return "//*[text()[contains(., '" + mark + "')]]";
        }

        /// <summary>
        /// The box's reset (InitPage makes this its reset action): no list of topics exists in this
        /// product, so the box gets its default text again (SetTextRTB).
        /// </summary>
        private static void AddTopic(MusterberichtSubBasicPage page, SynRichTextBoxResetable richTextBox, bool isChapter)
        {
            page.SetTextRTB(richTextBox, false);
        }

        /// <summary>
        /// No topic list removes a frame here, so a frame is shown while it is visible.
        /// </summary>
        private static bool SynRichTextBox_Topic_Remove(MusterberichtSubBasicPage page, Frame frame)
        {
            return frame.Visibility == Visibility.Visible;
        }

        #endregion
    }

    /// <summary>
    /// Print XML helpers of the model audit report.
    /// </summary>
    internal static class XmlHelper
    {
        /// <summary>
        /// The text nodes always cleaned of their markers; this product names none.
        /// </summary>
        public static List<string> GetListOfStringNodesToCheckInsteadOf0()
        {
            return new List<string>();
        }
    }

    /// <summary>
    /// The text module names and rule statuses OnPrintingXmlCreated looks up.
    /// </summary>
    public static class Constants
    {
        /// <summary>The text modules of the model audit report.</summary>
        public enum TextBausteine
        {
            MB_26,
            MB_23,
            MB_23EU
        }

        /// <summary>The status of a text module rule.</summary>
        public enum Status
        {
            Use
        }
    }
}
