/*
 * Loads a default document for a rich text box from an embedded resource and fills placeholder
 * variables in report text. SetTextRTB builds the resource name from the box's name and an
 * optional suffix, then parses the trimmed resource text as XAML into a FlowDocument and stores it
 * through RtfChanged. For boxes that have a suffix value, it then shows or collapses tagged
 * collapsible sections through UpdateSectionVisibility and sets IsPageDirty.
 * ReplaceVariablesStatic passes the text through a fixed chain of replacement steps, each taking
 * the previous step's output; the helper classes supply these steps, and most of them hand back
 * their input unchanged.
 */
using log4net;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows;
using GarlaLio.Reports.ReportViewModels;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media.TextFormatting;
using Holders;
using GarlaLio.Documents;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
        /// <summary>
        /// A blank name returns at once. With onlyIfEmpty true, an existing document is kept, and
        /// only the section visibility step at the end can still run.
        /// </summary>
        protected virtual void SetTextRTB(SynRichTextBoxResetable sRTB, bool onlyIfEmpty)
        {
            if (string.IsNullOrWhiteSpace(sRTB.Name))
                return;
            // A box with a suffix value goes on only if its name equals one of the two pooled
            // names; a box without a suffix value goes on whatever its name.
            if (!string.Equals(sRTB.Name, StringPool.ReadPackedString(443540)) && sRTB.AdditionalSuffix != null)
            {
                if (!string.Equals(sRTB.Name, StringPool.ReadPackedString(443557)))
                    return;
            }

            // IndexOf returns -1 when the name has no underscore, so adding 1 gives 0 and the
            // whole name is kept; "rtb_Intro" gives "Intro".
            var basicNameWithoutPrefix = sRTB.Name.Substring(
                sRTB.Name.IndexOf('_') + 1);
            
            var currSuffix = "";
            if (sRTB.AdditionalSuffix != null)
            {
                // The as cast yields null for a suffix value that is not a string, so such a value
                // adds no suffix.
                var currSpecificSuffix = sRTB.AdditionalSuffix as string;
                if (!string.IsNullOrWhiteSpace(currSpecificSuffix))
                    currSuffix = StringPool.ReadPackedString(83809) + currSpecificSuffix;
            }
            else
            {
                // With no suffix value, the name of the bound path decides the suffix. Only the
                // one path compared below maps to ReportViewModel.TextSuffix; any other path adds no
                // suffix.
                var additionalSuffixBinding = BindingOperations.GetBinding(sRTB, SynRichTextBoxResetable.AdditionalSuffixProperty);
                if (additionalSuffixBinding != null)
                {
                    if (additionalSuffixBinding.Path != null)
                    {
                        if (!string.IsNullOrEmpty(additionalSuffixBinding.Path.Path))
                        {
                            var bindingSuffix = additionalSuffixBinding.Path.Path;
                            var newSuffix = string.Empty;
                            if (string.Equals(bindingSuffix, StringPool.ReadPackedString(443574)))
                            {
                                newSuffix = ReportViewModel.TextSuffix;
                            }
                            if (!string.IsNullOrEmpty(newSuffix))
                            {
                                // The chosen suffix is also kept in Tag, besides its use in the
                                // resource name.
                                sRTB.Tag = newSuffix;
                                currSuffix = StringPool.ReadPackedString(83809) + newSuffix;
                            }
                        }
                    }
                }
            }

            // With onlyIfEmpty false, any document the box already holds is replaced by the
            // resource text.
            if (!onlyIfEmpty || sRTB.Document == null)
            {
                string[] parts = { MusterberichteResourcePath, DefaultTextFilePrefix, currSuffix, StringPool.ReadPackedString(83809), basicNameWithoutPrefix, StringPool.ReadPackedString(429485) };
                // Join puts nothing between the parts, so each part has to carry its own
                // separators; an empty suffix simply drops out of the name.
                var soughtFilePart = string.Join("", parts);
                var textStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(soughtFilePart);

                // When the executing assembly has no resource of that name, nothing is parsed and
                // the box keeps its current document.
                if (textStream != null)
                {
                    var streamReader = new StreamReader(textStream);
                    var initRtfText = streamReader.ReadToEnd();
                    initRtfText = initRtfText.Trim();

                    // The mappings let the resource XAML name types from this page's assembly,
                    // from SynFlowDocument's assembly and from AuditReportType's namespace, such
                    // as an AuditReportType value in a section's Tag, which
                    // UpdateSectionVisibility reads later.
                    ParserContext parserContext = new ParserContext();
                    Type typeLocal = typeof(MusterberichtSubBasicPage);
                    Type typeSynFlowDocument = typeof(SynFlowDocument);
                    Type typeAuditReportType = typeof(GarlaLio.Constants.AuditReportType);

                    parserContext.XamlTypeMapper = new XamlTypeMapper(new string[0]);
                    parserContext.XamlTypeMapper.AddMappingProcessingInstruction(StringPool.ReadPackedString(443637), StringPool.ReadPackedString(24198), typeLocal.Assembly.FullName);
                    parserContext.XamlTypeMapper.AddMappingProcessingInstruction(StringPool.ReadPackedString(443648), StringPool.ReadPackedString(443655), typeSynFlowDocument.Assembly.FullName);
                    parserContext.XamlTypeMapper.AddMappingProcessingInstruction(StringPool.ReadPackedString(443684), typeAuditReportType.Namespace, typeAuditReportType.Assembly.FullName);
                    parserContext.XmlnsDictionary.Add(StringPool.ReadPackedString(443637), StringPool.ReadPackedString(443637));
                    parserContext.XmlnsDictionary.Add(StringPool.ReadPackedString(443648), StringPool.ReadPackedString(443648));
                    parserContext.XmlnsDictionary.Add(StringPool.ReadPackedString(443684), StringPool.ReadPackedString(443684));
                    parserContext.XmlnsDictionary.Add("", StringPool.ReadPackedString(20787));
                    parserContext.XmlnsDictionary.Add(StringPool.ReadPackedString(6681), StringPool.ReadPackedString(443703));
                    parserContext.XmlSpace = StringPool.ReadPackedString(443792);

                    var wrappedInitRtfText = sRTB.WrapWText(initRtfText);
                    // The text is encoded as UTF-8 for the reader. The cast throws
                    // InvalidCastException if the root element of the resource is not a
                    // FlowDocument.
                    using (var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(wrappedInitRtfText)))
                    {
                        sRTB.Document = ((FlowDocument)XamlReader.Load(memoryStream, parserContext));
                    }
                    // RtfChanged stores the document through SynRichTextBox.UpdateDocumentAsByte,
                    // so it has to come after the assignment above.
                    sRTB.RtfChanged();
                }
            }

            // This step also runs when no resource was loaded, working on whatever document the
            // box holds. Report type zero and the embedded type value skip it.
            if (sRTB.AdditionalSuffix != null)
            {
                if ((int)ReportViewModel.ReportType != EmbeddedData.ReadInt32(97352))
                {
                    if ((int)ReportViewModel.ReportType != 0)
                    {
                        // Only a SynFlowDocument is updated; a document of any other type is left
                        // as it is.
                        var syncColSection = sRTB.Document as SynFlowDocument;
                        if (syncColSection != null)
                        {
                            var succes = UpdateSectionVisibility(syncColSection.Blocks);
                            // The event is raised on the document, and IsPageDirty is set, whether
                            // or not any section changed.
                            syncColSection.RaiseEvent(new RoutedEventArgs(SynCollapsibleSection.VisibilityChangedEvent));
                            IsPageDirty = EmbeddedData.ReadInt32(97356) != 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks only the direct blocks, by index, with a start and step read from embedded values.
        /// Only SynCollapsibleSection blocks whose Tag holds an AuditReportType are touched: shown
        /// when IncludesFlag finds that flag in the report type, collapsed otherwise. A null
        /// collection returns false.
        /// </summary>
        private bool UpdateSectionVisibility(ICollection<Block> Blocks)
        {
            var retVal = false;
            if (Blocks != null)
            {
                for (var i = EmbeddedData.ReadInt32(97364); i < Blocks.Count(); i += EmbeddedData.ReadInt32(97388))
                {
                    var closSection = Blocks.ElementAt(i) as SynCollapsibleSection;
                    if (closSection != null)
                    {
                        var tagValue = closSection.Tag;
                        if (tagValue != null)
                        {
                            // Sections tagged with anything else are skipped and keep their
                            // visibility.
                            if (!(tagValue is GarlaLio.Constants.AuditReportType)) continue;
                            var dataType = (GarlaLio.Constants.AuditReportType)tagValue;
                            var shouldShow = AuditReportTypeExtensions.IncludesFlag(ReportViewModel.ReportType, dataType);

                            if (shouldShow)
                            {
                                // Only a section whose visibility actually changes sets the return
                                // value; a section already in the right state leaves it.
                                if (closSection.Visibility != Visibility.Visible)
                                {
                                    closSection.Visibility = Visibility.Visible;
                                    // The return value is set only while it is still false, so
                                    // once it holds true, later changes leave it that way.
                                    if (!retVal)
                                    {
                                        retVal = EmbeddedData.ReadInt32(97372) != 0;
                                    }
                                }
                            }
                            else if (closSection.Visibility != Visibility.Collapsed)
                            {
                                closSection.Visibility = Visibility.Collapsed;
                                if (!retVal)
                                {
                                    retVal = EmbeddedData.ReadInt32(97384) != 0;
                                }
                            }
                        }
                    }
                }
            }
            return retVal;
        }
        
        private string ResolveVariables(RichTextBox mRtb, string variables)
        {
            // Hands the page's own view model to the static chain.
            return MusterberichtSubBasicPage.ReplaceVariablesStatic(ReportViewModel, mRtb, variables);
        }

        public static string ReplaceVariablesStatic(MusterberichtViewModel reportViewModel, RichTextBox rtb, string variables)
        {
            // The input is first placed between two pooled strings, so the later steps work on the
            // wrapped text.
            variables = string.Concat(StringPool.ReadPackedString(206566), variables, StringPool.ReadPackedString(206571));
            variables = WspFileAndDirHelpers.ReplaceDirPlaceholders(variables);
            variables = WspFileAndDirHelpers.ReplaceFilePlaceholders(variables);
            variables = variables.ReplaceMusterberichtAddressVariables(reportViewModel);
            variables = variables.ReplaceMusterberichtDateAndTimeVariables(reportViewModel);
            variables = variables.ReplaceMusterberichtRechnungsstellerVariables(reportViewModel);
            variables = variables.ReplaceMusterberichtAkteVariables();
            variables = variables.ReplaceMusterberichtDateVariables();
            variables = variables.ReplaceMusterberichtSignatureImageToVariables();
            variables = variables.ReplaceMusterberichtSignatureFileNameVariables(reportViewModel);
            variables = variables.ReplaceMusterberichtPasswordVariables();
            variables = variables.ReplaceMusterberichtKostenstelleneintraegeEmptyLinesVariables();
            variables = variables.ReplaceMusterberichtCustomRepeatedString();
            variables = InterfaceMandantLevelExtension.ReplaceMusterberichtMandVariablesToRebuildVariables(variables);
            // BuildReportText's output goes in at every match of the pooled pattern. Regex.Replace
            // reads the replacement as a substitution pattern, so a "$" in that output is taken as
            // a group reference.
            variables = Regex.Replace(variables, StringPool.ReadPackedString(443803), BuildReportText(reportViewModel));
            variables = variables.ReplaceMusterberichtReportTypeVariables(reportViewModel.ReportType);
            // Date placeholders are replaced last, so they are also found inside the report text
            // inserted above.
            variables = ReplaceDatePlaceholders(reportViewModel, variables);

            return variables;
        }
    }

    /// <summary>
    /// The variable replacements ReplaceVariablesStatic runs, under the names it calls. The
    /// variables of this product are those the older report pages (Documents/MusterberichtSubBasicPage,
    /// ErsetzeDocVariables) replace: {MandantName}, {Ort}, {Stichtag}, {Jahr}. The other sets
    /// (invoice issuer, file, signature, password, cost centre, client level variables) belong to
    /// another product; no text of this one holds them, so those steps leave the text as it is.
    /// </summary>
    internal static class MusterberichtVariableExtensions
    {
        public static string ReplaceMusterberichtAddressVariables(this string text, MusterberichtViewModel reportViewModel)
        {
            // string.Replace is ordinal and case-sensitive and replaces every occurrence. A null
            // value removes the placeholder; with Ort "Bonn", "{Ort}, {Ort}" becomes "Bonn, Bonn".
            return text.Replace("{MandantName}", reportViewModel.MandantNameMitRechtsform).Replace("{Ort}", reportViewModel.Ort);
        }

        public static string ReplaceMusterberichtDateAndTimeVariables(this string text, MusterberichtViewModel reportViewModel)
        {
            // The same rules apply here, so "{jahr}" in lower case stays in the text.
            return text.Replace("{Stichtag}", reportViewModel.StichtagLong).Replace("{Jahr}", reportViewModel.Jahr);
        }

        /// <summary>
        /// These steps return their input unchanged, so their place in the chain has no effect on
        /// the text.
        /// </summary>
        public static string ReplaceMusterberichtRechnungsstellerVariables(this string text, MusterberichtViewModel reportViewModel) => text;
        public static string ReplaceMusterberichtAkteVariables(this string text) => text;
        public static string ReplaceMusterberichtDateVariables(this string text) => text;
        public static string ReplaceMusterberichtSignatureImageToVariables(this string text) => text;
        public static string ReplaceMusterberichtSignatureFileNameVariables(this string text, MusterberichtViewModel reportViewModel) => text;
        public static string ReplaceMusterberichtPasswordVariables(this string text) => text;
        public static string ReplaceMusterberichtKostenstelleneintraegeEmptyLinesVariables(this string text) => text;
        public static string ReplaceMusterberichtCustomRepeatedString(this string text) => text;
        public static string ReplaceMusterberichtReportTypeVariables(this string text, GarlaLio.Constants.AuditReportType reportType) => text;

        /// <summary>The stored text is a whole FlowDocument (as the older copy's default texts are).</summary>
        public static string WrapWText(this SynRichTextBoxResetable richTextBox, string text) => text;

        /// <summary>Writes the new document back as the box's stored value.</summary>
        public static void RtfChanged(this SynRichTextBoxResetable richTextBox) => SynRichTextBox.UpdateDocumentAsByte(richTextBox);
    }

    /// <summary>Directory and file placeholders of another product; no text of this one holds them.</summary>
    internal static class WspFileAndDirHelpers
    {
        /// <summary>
        /// Both steps return the text unchanged.
        /// </summary>
        public static string ReplaceDirPlaceholders(string text) => text;
        public static string ReplaceFilePlaceholders(string text) => text;
    }

    /// <summary>Client level variables of another product; no text of this one holds them.</summary>
    internal static class InterfaceMandantLevelExtension
    {
        /// <summary>
        /// Returns the text unchanged.
        /// </summary>
        public static string ReplaceMusterberichtMandVariablesToRebuildVariables(string text) => text;
    }
}
