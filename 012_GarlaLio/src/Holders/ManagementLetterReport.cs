/*
 * Builds a management-letter report as a WPF FlowDocument by sorting body entries into sections
 * and then merging the sections into one main document. The constructor registers OnAddText as the
 * text callback. For each entry that passes a filter, OnAddText asks DetermineStatus for a
 * FindingKind. It then appends a title paragraph and the entry's formatted blocks to one of three
 * lazily created side documents, or to the main Document for other kinds. GenerateReport then
 * gives the main document an optional bold title and appends each side document that was ever
 * created under its own bold heading. The sections always follow the fixed order major, minor,
 * objections, whatever order the entries arrived in.
 */
using GarlaLio;
using System;
using GarlaLio.Reports.WordReports;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Linq;
using GarlaLio.Models.Entities;
using GarlaLio.Reports;


namespace Holders {
    /// <summary>
    /// Report class that adds the WPF section-merging logic on top of the ManagementLetter base.
    /// </summary>
    internal class ManagementLetterReport : GarlaLio.Reports.WordReports.ManagementLetter {
        
        private const string MajorFindingsTitle = "Wesentliche Feststellungen";
        
        private const string MinorFindingsTitle = "Unwesentliche Feststellungen";
        
        private const string ObjectionsTitle = "Beanstandungen";
        
        private const string ConsequencesTitle = "Konsequenzen";
        
        private const string NoFindingsText = @"Es sind keine Feststellungen oder Beanstandungen vorhanden.";
        
        /// <summary>
        /// Main output document; it receives entries whose kind matches none of the three sections,
        /// and GenerateReport merges the sections into it.
        /// </summary>
        private System.Windows.Documents.FlowDocument document;
        
        /// <summary>
        /// The three side-section fields stay null until OnAddText first routes an entry to that
        /// section through its lazy property. GenerateReport tests these fields, not the
        /// properties, so a section that never got an entry produces no heading.
        /// </summary>
        private System.Windows.Documents.FlowDocument majorFindingsDocument;
        
        private System.Windows.Documents.FlowDocument minorFindingsDocument;
        
        private System.Windows.Documents.FlowDocument objectionsDocument;
        
        /// <summary>
        /// Unlike the public constructor, this one registers neither callback and does not create
        /// the progress window.
        /// </summary>
        protected ManagementLetterReport(string templateName) : 
                base(templateName) {
        }
        
        public ManagementLetterReport() : 
                base() {
            // The progress window is created only if none exists yet, so one that is already set
            // is reused.
            if ((progressInfoWindow == null)) {
                progressInfoWindow = new GarlaLio.Windows.ProgressInfoWindow();
            }
            // Header entries go to OnAddHeader, which ignores them, and body entries go to
            // OnAddText, which does all of the sorting.
            this.HeaderCallback = new GarlaLio.Reports.WordReports.AddDocHeader(this.OnAddHeader);
            this.TextCallback = new GarlaLio.Reports.WordReports.AddDocText(this.OnAddText);
        }
        
        /// <summary>
        /// Lazily created on first access, so reading it before any entry arrives still gives an
        /// empty document rather than null.
        /// </summary>
        public System.Windows.Documents.FlowDocument Document {
            get {
                if ((this.document == null)) {
                    this.document = FlowDocumentFactory.Create();
                }
                return this.document;
            }
        }
        
        private System.Windows.Documents.FlowDocument MajorFindingsDocument {
            get {
                if ((this.majorFindingsDocument == null)) {
                    this.majorFindingsDocument = FlowDocumentFactory.Create();
                }
                return this.majorFindingsDocument;
            }
        }
        
        private System.Windows.Documents.FlowDocument MinorFindingsDocument {
            get {
                if ((this.minorFindingsDocument == null)) {
                    this.minorFindingsDocument = FlowDocumentFactory.Create();
                }
                return this.minorFindingsDocument;
            }
        }
        
        private System.Windows.Documents.FlowDocument ObjectionsDocument {
            get {
                if ((this.objectionsDocument == null)) {
                    this.objectionsDocument = FlowDocumentFactory.Create();
                }
                return this.objectionsDocument;
            }
        }
        
        public override bool GenerateReport() {
            // Hands both callbacks, an options value and the docContent_DocumentContentChanged
            // handler to InternalHolder111.Call. The returned content is not used further in this
            // method.
            GarlaLio.Reports.WordReports.DocumentContent docContent = InternalHolder111.Call(this.HeaderCallback, this.TextCallback, ((GarlaLio.Reports.WordReports.DocumentContentOptions)(EmbeddedData.ReadInt32(63164))), docContent_DocumentContentChanged);
            // When the main document already holds more blocks than the stored threshold, a bold
            // title paragraph is inserted before its current first block. This check runs before
            // any sections are appended, so only blocks already in Document count toward it.
            if ((BlockCount.Get(FlowDocumentBlocks.Get(this.Document)) > EmbeddedData.ReadInt32(63168))) {
                System.Windows.Documents.Run titleRun = RunFactory.Create();
                RunTextSetter.SetText(titleRun, StringPool.ReadPackedString(278511));
                RunFontWeightSetter.SetFontWeight(titleRun, BoldFontWeight.Get());
                BlockInserter.InsertBefore(FlowDocumentBlocks.Get(this.Document), BlockCollectionFirst.Get(FlowDocumentBlocks.Get(this.Document)), InlineParagraphFactory.Create(titleRun));
            }
            if ((this.majorFindingsDocument != null)) {
                System.Windows.Documents.Run majorTitleRun = RunFactory.Create();
                RunTextSetter.SetText(majorTitleRun, StringPool.ReadPackedString(278564));
                RunFontWeightSetter.SetFontWeight(majorTitleRun, BoldFontWeight.Get());
                System.Windows.Documents.Run heading = majorTitleRun;
                // An empty paragraph is added as a spacer only when the main document already
                // exceeds the threshold, which keeps a section from being pushed down when it
                // starts an empty document.
                if ((BlockCount.Get(FlowDocumentBlocks.Get(this.Document)) > EmbeddedData.ReadInt32(63172))) {
                    BlockAdder.Add(FlowDocumentBlocks.Get(this.Document), FlowParagraphFactory.Create());
                }
                BlockAdder.Add(FlowDocumentBlocks.Get(this.Document), InlineParagraphFactory.Create(heading));
                // The side document's blocks are copied into a list first, so the set of blocks to
                // move is fixed before the range add into Document starts.
                System.Collections.Generic.List<System.Windows.Documents.Block> majorBlocks = System.Linq.Enumerable.ToList<System.Windows.Documents.Block>(FlowDocumentBlocks.Get(this.MajorFindingsDocument));
                BlockRangeAdder.AddRange(FlowDocumentBlocks.Get(this.Document), majorBlocks);
            }
            // Same heading, spacer and move sequence as the major section, using the
            // minor-findings side document.
            if ((this.minorFindingsDocument != null)) {
                System.Windows.Documents.Run minorTitleRun = RunFactory.Create();
                RunTextSetter.SetText(minorTitleRun, StringPool.ReadPackedString(278621));
                RunFontWeightSetter.SetFontWeight(minorTitleRun, BoldFontWeight.Get());
                System.Windows.Documents.Run heading = minorTitleRun;
                if ((BlockCount.Get(FlowDocumentBlocks.Get(this.Document)) > EmbeddedData.ReadInt32(63176))) {
                    BlockAdder.Add(FlowDocumentBlocks.Get(this.Document), FlowParagraphFactory.Create());
                }
                BlockAdder.Add(FlowDocumentBlocks.Get(this.Document), InlineParagraphFactory.Create(heading));
                System.Collections.Generic.List<System.Windows.Documents.Block> minorBlocks = System.Linq.Enumerable.ToList<System.Windows.Documents.Block>(FlowDocumentBlocks.Get(this.MinorFindingsDocument));
                BlockRangeAdder.AddRange(FlowDocumentBlocks.Get(this.Document), minorBlocks);
            }
            // Same sequence for the objections side document, which is always appended last.
            if ((this.objectionsDocument != null)) {
                System.Windows.Documents.Run objectionsTitleRun = RunFactory.Create();
                RunTextSetter.SetText(objectionsTitleRun, StringPool.ReadPackedString(278650));
                RunFontWeightSetter.SetFontWeight(objectionsTitleRun, BoldFontWeight.Get());
                System.Windows.Documents.Run heading = objectionsTitleRun;
                if ((BlockCount.Get(FlowDocumentBlocks.Get(this.Document)) > EmbeddedData.ReadInt32(63180))) {
                    BlockAdder.Add(FlowDocumentBlocks.Get(this.Document), FlowParagraphFactory.Create());
                }
                BlockAdder.Add(FlowDocumentBlocks.Get(this.Document), InlineParagraphFactory.Create(heading));
                System.Collections.Generic.List<System.Windows.Documents.Block> objectionBlocks = System.Linq.Enumerable.ToList<System.Windows.Documents.Block>(FlowDocumentBlocks.Get(this.ObjectionsDocument));
                BlockRangeAdder.AddRange(FlowDocumentBlocks.Get(this.Document), objectionBlocks);
            }
            // Checked after all merging, so the placeholder paragraph appears only if no entry and
            // no title produced any block at all.
            if ((BlockCount.Get(FlowDocumentBlocks.Get(this.Document)) == 0)) {
                BlockAdder.Add(FlowDocumentBlocks.Get(this.Document), InlineParagraphFactory.Create(RunFactory.Create(StringPool.ReadPackedString(278675))));
            }
            // The success flag is read from embedded data and does not depend on what was merged.
            return EmbeddedData.ReadInt32(63184) != 0;
        }
        
        /// <summary>
        /// Empty body: header entries add nothing to this report.
        /// </summary>
        private void OnAddHeader(
                    string key, 
                    GarlaLio.Reports.WordReports.DicObj entry) {
        }
        
        private void OnAddText(
                    string key, 
                    GarlaLio.Reports.WordReports.DicObj entry) {
            // Entries rejected by this filter are dropped before any classification takes place.
            if (!InstanceHolder0715.Invoke(entry)) {
                return;
            }
            // Kind None means the entry's document is not a finding of any kind, so the entry is
            // skipped entirely.
            ManagementLetterReport.FindingKind kind = this.DetermineStatus(DefaultAnchor.Invoke(entry));
            if ((kind == ManagementLetterReport.FindingKind.None)) {
                return;
            }
            // Gets the entry's own content as a FlowDocument; a null result means there is nothing
            // to copy, and the entry is skipped.
            System.Windows.Documents.FlowDocument content = StaticHolder1067.Call(this, DefaultAnchor.Invoke(entry));
            if ((content == null)) {
                return;
            }
            System.Collections.Generic.List<System.Windows.Documents.Block> blocks = System.Linq.Enumerable.ToList<System.Windows.Documents.Block>(FlowDocumentBlocks.Get(content));
            // Formats every block before it is moved, so all sections end up with the same block
            // formatting.
            ListForEach.ForEach(blocks, new System.Action<System.Windows.Documents.Block>(ManagementLetterReport.ApplyBlockFormat));
            // Each entry is introduced by a plain paragraph holding the document's user-defined
            // name, or its default name.
            System.Windows.Documents.Run titleRun = RunFactory.Create(DocumentDisplayName.GetUserdefinedNameOrDefault(DefaultAnchor.Invoke(entry)));
            // The kind is compared as an int with stored values; the first match decides the side
            // document, and the method returns so that each entry goes to only one place.
            if ((((int)kind) == EmbeddedData.ReadInt32(63188))) {
                BlockAdder.Add(FlowDocumentBlocks.Get(this.MajorFindingsDocument), InlineParagraphFactory.Create(titleRun));
                BlockRangeAdder.AddRange(FlowDocumentBlocks.Get(this.MajorFindingsDocument), blocks);
                return;
            }
            if ((((int)kind) == EmbeddedData.ReadInt32(63192))) {
                BlockAdder.Add(FlowDocumentBlocks.Get(this.MinorFindingsDocument), InlineParagraphFactory.Create(titleRun));
                BlockRangeAdder.AddRange(FlowDocumentBlocks.Get(this.MinorFindingsDocument), blocks);
                return;
            }
            if ((((int)kind) == EmbeddedData.ReadInt32(63196))) {
                BlockAdder.Add(FlowDocumentBlocks.Get(this.ObjectionsDocument), InlineParagraphFactory.Create(titleRun));
                BlockRangeAdder.AddRange(FlowDocumentBlocks.Get(this.ObjectionsDocument), blocks);
                return;
            }
            // Reached only by a kind that is not None and matches none of the three stored values;
            // such entries go straight into the main document, ahead of any sections.
            BlockAdder.Add(FlowDocumentBlocks.Get(this.Document), InlineParagraphFactory.Create(titleRun));
            BlockRangeAdder.AddRange(FlowDocumentBlocks.Get(this.Document), blocks);
        }
        
        /// <summary>
        /// Returns the first kind whose test passes, in this order: major, minor, objection,
        /// consequence. A document that is the null entity, or that has null values, falls through
        /// to the stored default kind.
        /// </summary>
        protected ManagementLetterReport.FindingKind DetermineStatus(GarlaLio.Models.Entities.WpDocument document) {
            if (!object.Equals(document, NullEntity.Entity)) {
                if ((DocumentValuesReader.GetValues(document) != null)) {
                    // The major test counts only when StaticHolder0714 accepts the document;
                    // otherwise checking goes on with the minor test.
                    if (StaticHolder0714.Call(this, document)) {
                        if (System.Linq.Enumerable.Any<GarlaLio.Models.Entities.WpDocumentValue>(DocumentValuesReader.GetValues(document), new System.Func<GarlaLio.Models.Entities.WpDocumentValue, bool>(ManagementLetterReport.IsMajorValue))) {
                            return ((ManagementLetterReport.FindingKind)(EmbeddedData.ReadInt32(63200)));
                        }
                    }
                    if (System.Linq.Enumerable.Any<GarlaLio.Models.Entities.WpDocumentValue>(DocumentValuesReader.GetValues(document), new System.Func<GarlaLio.Models.Entities.WpDocumentValue, bool>(ManagementLetterReport.IsMinorValue))) {
                        return ((ManagementLetterReport.FindingKind)(EmbeddedData.ReadInt32(63204)));
                    }
                    if (System.Linq.Enumerable.Any<GarlaLio.Models.Entities.WpDocumentValue>(DocumentValuesReader.GetValues(document), new System.Func<GarlaLio.Models.Entities.WpDocumentValue, bool>(ManagementLetterReport.IsObjectionValue))) {
                        return ((ManagementLetterReport.FindingKind)(EmbeddedData.ReadInt32(63208)));
                    }
                    // The consequence test is gated by InstanceHolder21, in the same way as the
                    // major test.
                    if (InstanceHolder21.Call(this, document)) {
                        if (System.Linq.Enumerable.Any<GarlaLio.Models.Entities.WpDocumentValue>(DocumentValuesReader.GetValues(document), new System.Func<GarlaLio.Models.Entities.WpDocumentValue, bool>(ManagementLetterReport.IsConsequenceValue))) {
                            return ((ManagementLetterReport.FindingKind)(EmbeddedData.ReadInt32(63212)));
                        }
                    }
                }
            }
            return ((ManagementLetterReport.FindingKind)(EmbeddedData.ReadInt32(63216)));
        }
        
        /// <summary>
        /// Applies the single shared formatting object from SingletonSlot108 to one block;
        /// OnAddText uses this method as the ForEach action.
        /// </summary>
        private static void ApplyBlockFormat(System.Windows.Documents.Block block) {
            BlockFormatHolder.Invoke(block, SingletonSlot108.Call());
        }
        
        /// <summary>
        /// A value whose control text differs from the first pooled string gets the stored fallback
        /// result. If the text matches and the persistence id equals either of the first two pooled
        /// ids, the result is the other stored flag. Otherwise the result is whether the id equals
        /// the third pooled id.
        /// </summary>
        private static bool IsMajorValue(GarlaLio.Models.Entities.WpDocumentValue value) {
            if (string.Equals(StringPool.ReadPackedString(93881), DocumentValueText.GetControlValue(value), ((System.StringComparison)(EmbeddedData.ReadInt32(125888))))) {
                if (!StringComparisonEquality.AreEqual(DocumentValuePersistenceId.GetPersistenceId(value), StringPool.ReadPackedString(543390), ((System.StringComparison)(EmbeddedData.ReadInt32(125892))))) {
                    if (!StringComparisonEquality.AreEqual(DocumentValuePersistenceId.GetPersistenceId(value), StringPool.ReadPackedString(543445), ((System.StringComparison)(EmbeddedData.ReadInt32(125896))))) {
                        return StringComparisonEquality.AreEqual(DocumentValuePersistenceId.GetPersistenceId(value), StringPool.ReadPackedString(543502), ((System.StringComparison)(EmbeddedData.ReadInt32(125900))));
                    }
                }
                return EmbeddedData.ReadInt32(125904) != 0;
            }
            return EmbeddedData.ReadInt32(125908) != 0;
        }
        
        /// <summary>
        /// True when the control text equals the second pooled string. If it equals the first
        /// pooled string instead, the stored flag decides the result.
        /// </summary>
        private static bool IsMinorValue(GarlaLio.Models.Entities.WpDocumentValue value) {
            if (!string.Equals(StringPool.ReadPackedString(91435), DocumentValueText.GetControlValue(value), ((System.StringComparison)(EmbeddedData.ReadInt32(125912))))) {
                return string.Equals(StringPool.ReadPackedString(227096), DocumentValueText.GetControlValue(value), ((System.StringComparison)(EmbeddedData.ReadInt32(125916))));
            }
            return EmbeddedData.ReadInt32(125920) != 0;
        }
        
        /// <summary>
        /// Has the same two-string structure as IsMinorValue, applied to the objection strings.
        /// </summary>
        private static bool IsObjectionValue(GarlaLio.Models.Entities.WpDocumentValue value) {
            if (!string.Equals(StringPool.ReadPackedString(91664), DocumentValueText.GetControlValue(value), ((System.StringComparison)(EmbeddedData.ReadInt32(125924))))) {
                return string.Equals(StringPool.ReadPackedString(227196), DocumentValueText.GetControlValue(value), ((System.StringComparison)(EmbeddedData.ReadInt32(125928))));
            }
            return EmbeddedData.ReadInt32(125932) != 0;
        }
        
        /// <summary>
        /// Only a value with the matching persistence id can qualify; it then needs the same
        /// control text that IsMajorValue first checks. Every other id gets the stored flag.
        /// </summary>
        private static bool IsConsequenceValue(GarlaLio.Models.Entities.WpDocumentValue value) {
            if (string.Equals(StringPool.ReadPackedString(244351), DocumentValuePersistenceId.GetPersistenceId(value), ((System.StringComparison)(EmbeddedData.ReadInt32(125936))))) {
                return string.Equals(StringPool.ReadPackedString(93881), DocumentValueText.GetControlValue(value), ((System.StringComparison)(EmbeddedData.ReadInt32(125940))));
            }
            return EmbeddedData.ReadInt32(125944) != 0;
        }

        /// <summary>
        /// None is 0, the enum's default value, and it is the one kind that OnAddText ignores.
        /// </summary>
        public enum FindingKind {
            
            None = 0,
            
            Major = 1,
            
            Minor = 2,
            
            Objection = 3,
            
            Consequence = 4,
        }
    }
}
