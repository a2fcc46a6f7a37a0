/*
 * Builds one WPF FlowDocument that lists observations grouped into four sections. The
 * parameterless constructor hooks AddTextLocal into the base report's text callback. AddTextLocal
 * classifies each visible entry with GetObservationCategory and appends a title paragraph plus the
 * entry's italicised content to one of four lazily created bucket documents. GenerateReport then
 * merges the buckets into FlowDoc in a fixed order: significant, insignificant, complaints,
 * consequences, each under a bold heading. If nothing was collected, it writes a single
 * placeholder paragraph instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;
using GarlaLio.Windows;

namespace GarlaLio.Documents
{
    class ObservationsList : Reports.WordReports.ManagementLetter
    {
        /// <summary>
        /// Holds Wesentlich entries, which reach it through the final else branch of AddTextLocal;
        /// after GenerateReport it also holds every other section, so it becomes the finished
        /// output.
        /// </summary>
        private FlowDocument _flowDoc;

        public FlowDocument FlowDoc
        {
            get { return _flowDoc ?? (_flowDoc = new FlowDocument()); }
        }

        /// <summary>
        /// The bucket fields stay null until AddTextLocal first routes an entry to them.
        /// GenerateReport tests these fields rather than the properties, so a section heading
        /// appears only for a bucket that received at least one entry.
        /// </summary>
        private FlowDocument _flowDocUnwesentlich;

        private FlowDocument FlowDocUnwesentlich
        {
            get { return _flowDocUnwesentlich ?? (_flowDocUnwesentlich = new FlowDocument()); }
        }

        private FlowDocument _flowDocBeanstandung;

        private FlowDocument FlowDocBeanstandung
        {
            get { return _flowDocBeanstandung ?? (_flowDocBeanstandung = new FlowDocument()); }
        }

        private FlowDocument _flowDocKonsequenz;

        private FlowDocument FlowDocKonsequenz
        {
            get { return _flowDocKonsequenz ?? (_flowDocKonsequenz = new FlowDocument()); }
        }

        private const string SignificantObservationsHeaderText = "Wesentliche Feststellungen";
        private const string InsignificantObservationsHeaderText = "Unwesentliche Feststellungen";
        private const string ComplaintsHeaderText = "Beanstandungen";
        private const string ConsequencesHeaderText = "Konsequenzen";
        private const string NoObservationsText = "Es sind keine Feststellungen oder Beanstandungen vorhanden.";

        /// <summary>
        /// Unlike the parameterless constructor, this one neither creates the progress window nor
        /// wires adh and adt.
        /// </summary>
        protected ObservationsList(string fileName) : base(fileName) { }

        public ObservationsList()
        {
            // Keeps an existing progress window instead of replacing it.
            if (progressInfoWindow == null)
            {
                progressInfoWindow = new ProgressInfoWindow();
            }

            // The header callback is a no-op, so only the text callback contributes content.
            adh = new Reports.WordReports.AddDocHeader(AddHeaderLocal);
            adt = new Reports.WordReports.AddDocText(AddTextLocal);
        }

        public override bool GenerateReport()
        {
            // The merge below reads the buckets that AddTextLocal fills, so it relies on the text
            // callback having run by this point.
            var docContent = new Reports.WordReports.DocumentContent(adh, adt, Reports.WordReports.DocumentContentOptions.MENU_V,
                docContent_DocumentContentChanged);   

            // The significant entries are already in FlowDoc, so their heading is inserted in
            // front of them rather than appended. When there are none, the heading is skipped
            // entirely.
            if (FlowDoc.Blocks.Count > 0)
            {
                var run = new System.Windows.Documents.Run
                {
                    Text = SignificantObservationsHeaderText,
                    FontWeight = System.Windows.FontWeights.Bold
                };

                FlowDoc.Blocks.InsertBefore(FlowDoc.Blocks.FirstBlock, new Paragraph(run));
            }

            if (_flowDocUnwesentlich != null)
            {
                var run = new System.Windows.Documents.Run
                {
                    Text = InsignificantObservationsHeaderText,
                    FontWeight = System.Windows.FontWeights.Bold
                };

                // The blank spacer goes only between sections. For example, with no significant
                // entries, the insignificant heading becomes the first block, with no leading gap.
                if (FlowDoc.Blocks.Count > 0)
                {
                    FlowDoc.Blocks.Add(new Paragraph());
                }

                FlowDoc.Blocks.Add(new Paragraph(run));

                // Blocks keep the order in which AddTextLocal added them, with each title
                // paragraph followed by its content.
                var blocks = FlowDocUnwesentlich.Blocks.ToList();
                FlowDoc.Blocks.AddRange(blocks);
            }

            if (_flowDocBeanstandung != null)
            {
                var run = new System.Windows.Documents.Run
                {
                    Text = ComplaintsHeaderText,
                    FontWeight = System.Windows.FontWeights.Bold
                };

                if (FlowDoc.Blocks.Count > 0)
                { 
                    FlowDoc.Blocks.Add(new Paragraph());
                }

                FlowDoc.Blocks.Add(new Paragraph(run));

                var blocks = FlowDocBeanstandung.Blocks.ToList();
                FlowDoc.Blocks.AddRange(blocks);
            }

            if (_flowDocKonsequenz != null)
            {
                var run = new System.Windows.Documents.Run
                {
                    Text = ConsequencesHeaderText,
                    FontWeight = System.Windows.FontWeights.Bold
                };

                if (FlowDoc.Blocks.Count > 0)
                {
                    FlowDoc.Blocks.Add(new Paragraph());
                }

                FlowDoc.Blocks.Add(new Paragraph(run));

                var blocks = FlowDocKonsequenz.Blocks.ToList();
                FlowDoc.Blocks.AddRange(blocks);
            }

            // Reached with an empty FlowDoc only when no bucket received any entry.
            if (FlowDoc.Blocks.Count == 0)
            {
                FlowDoc.Blocks.Add(new Paragraph(new Run(NoObservationsText)));
            }

            return true;
        }

        private void AddHeaderLocal(string name, Reports.WordReports.DicObj obj)
        {
        }

        /// <summary>
        /// Entries are skipped when invisible, uncategorised, or without management-letter content,
        /// so none of these cases produces a title paragraph.
        /// </summary>
        private void AddTextLocal(string name, Reports.WordReports.DicObj obj)
        {
            if (!obj.IsVisible)
            {
                return;
            }
            var documentValue = GetObservationCategory(obj.WpDocument);
            if (documentValue == Observation.None)
            {
                return;
            }
            var flowDocument = GetFlowDocumentForManagementLetter(obj.WpDocument);
            if (flowDocument == null)
            {
                return;
            }

            var blocks = flowDocument.Blocks.ToList();
            // Only the content is italicised; the title run built below keeps the default style,
            // which sets entries apart visually.
            blocks.ForEach(bl => bl.FontStyle = System.Windows.FontStyles.Italic);

            var run = new System.Windows.Documents.Run
            {
                Text = obj.WpDocument.UserdefinedNameOrDefault
            };

            // Because None has already returned, the final else branch receives only Wesentlich
            // entries.
            if ((documentValue == Observation.Unwesentlich))
            {
                FlowDocUnwesentlich.Blocks.Add(new Paragraph(run));
                FlowDocUnwesentlich.Blocks.AddRange(blocks);
            }
            else if ((documentValue == Observation.Beanstandung))
            {
                FlowDocBeanstandung.Blocks.Add(new Paragraph(run));
                FlowDocBeanstandung.Blocks.AddRange(blocks);
            }
            else if (documentValue == Observation.Konsequenz)
            {
                FlowDocKonsequenz.Blocks.Add(new Paragraph(run));
                FlowDocKonsequenz.Blocks.AddRange(blocks);
            }
            else
            {
                FlowDoc.Blocks.Add(new Paragraph(run));
                FlowDoc.Blocks.AddRange(blocks);
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins. Beanstandung outranks
        /// Unwesentlich, which outranks Wesentlich, and Konsequenz is checked last. A null document
        /// or value list yields None.
        /// </summary>
        protected Observation GetObservationCategory(WpDocument document)
        {
            if (document != null && document.WpDocumentValues != null)
            {
                if (HasBeanstandung(document))
                {

                    // Writing "Nein".Equals(...) keeps the comparison free of errors when
                    // ControlValue is null. Any single "Nein" on a value whose id ends with one of
                    // the three suffixes is enough.
                    var antwort = document.WpDocumentValues.Any(dv =>
                        "Nein".Equals(dv.ControlValue, StringComparison.InvariantCultureIgnoreCase)
                        && (dv.PersistenceId.EndsWith("NeededCanBeDoneBeanstandung",
                                StringComparison.InvariantCultureIgnoreCase)
                            || dv.PersistenceId.EndsWith("NeededCantBeDoneBeanstandung",
                                StringComparison.InvariantCultureIgnoreCase)
                            || dv.PersistenceId.EndsWith("NotNeededBeanstandung",
                                StringComparison.InvariantCultureIgnoreCase)));

                    if (antwort)
                    {
                        return Observation.Beanstandung;
                    }
                }

                // For example, a document carrying both "grpResultUnwesentlich" and
                // "grpResultWesentlich" values is classified as Unwesentlich, because this test
                // comes first.
                if (
                    document.WpDocumentValues.Any(
                        dv =>
                            "UnwesentlicheFeststellungen".Equals(dv.ControlValue, StringComparison.InvariantCultureIgnoreCase) ||
                            "grpResultUnwesentlich".Equals(dv.ControlValue, StringComparison.InvariantCultureIgnoreCase)))
                    {
                    return Observation.Unwesentlich;
                }

                if (
                    document.WpDocumentValues.Any(
                        dv =>
                            "WesentlicheFeststellungen".Equals(dv.ControlValue, StringComparison.InvariantCultureIgnoreCase) ||
                            "grpResultWesentlich".Equals(dv.ControlValue, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return Observation.Wesentlich;
                }

                // Konsequenz requires both HasSingleKonsequenz and a "grpResult" value of "Nein".
                // Unlike the earlier tests, this one compares with the current culture instead of
                // the invariant culture.
                if (HasSingleKonsequenz(document))
                {
                    if (
                        document.WpDocumentValues.Any(
                            dv =>
                                "grpResult".Equals(dv.PersistenceId, StringComparison.CurrentCultureIgnoreCase) &&
                                "Nein".Equals(dv.ControlValue, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        return Observation.Konsequenz;
                    }
                }
            }
            // AddTextLocal drops any entry that reaches this point.
            return Observation.None;
        }

        /// <summary>
        /// None marks an entry that is excluded from the list. Each other value selects the section
        /// the entry is placed in.
        /// </summary>
        public enum Observation
        {
            None,
            Beanstandung,
            Wesentlich,
            Unwesentlich,
            Konsequenz
        }
    }
}
