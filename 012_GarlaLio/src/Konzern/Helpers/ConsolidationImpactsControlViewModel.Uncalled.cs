// Kept out of the build: nothing calls these members (no view binds Observations); they need WpType.Layer2,
// WpDocument.Type, TextHelper and four WpPersistenceId heading constants, which exist nowhere.
#if UNCALLED_MEMBERS
using LinqToDB;
using LinqToDB.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.DataAccess.DataModels;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;

namespace GarlaLio.Konzern.Helpers
{
    public partial class ConsolidationImpactsControlViewModel
    {
        /// <summary>
        /// These persistence ids decide which stored values LoadFlowDocument reads as a document's
        /// formatted text.
        /// </summary>
        public static readonly string[] RelevantPersistenceIds = new[]
        {
            WpPersistenceId.ConsolidationImpactIII,
            WpPersistenceId.Konzern_Quartalsberichtsgenerator_PersonalentwicklungZusatz,
            WpPersistenceId.Konzern_Quartalsberichtsgenerator_SonstigeEreignisseZusatz,
            WpPersistenceId.ConsolidationImpactIV,
            WpPersistenceId.ConsolidationImpactV,
            WpPersistenceId.ConsolidationImpactVI,
        };

        private void GenerateObservations()
        {
            // The blocks are cleared first so that a rebuild never appends to an earlier summary.
            _observations.Blocks.Clear();
            var persistenceIdsDictionary = _allConsolidationImpacts;

            foreach (var keyValuePair in persistenceIdsDictionary)
            {
                var header = GetHeaderParagraph(keyValuePair.Key);
                if (header != null)
                {
                    if (keyValuePair.Value.Any())
                    {
                        bool headerAdded = false;


                        foreach (var wpDocument in keyValuePair.Value)
                        {
                            var paragraph = GetParagraph(wpDocument);
                            var flowDocument = GetFlowDocument(wpDocument);
                            // GetParagraph and GetFlowDocument check the same conditions: Layer2
                            // type, a non-blank name, and visible. Both return values or both are
                            // null, and this check relies on that.
                            if (paragraph != null && flowDocument != null)
                            {
                                if (flowDocument.Blocks.Any())
                                {
                                    // The section heading is written lazily, just before the first
                                    // sub-document that has content. A section whose documents are
                                    // all empty or hidden gets no heading at all.
                                    if (!headerAdded)
                                    {
                                        _observations.Blocks.Add(header);
                                        headerAdded = true;
                                    }

                                    _observations.Blocks.Add(paragraph);
                                    // A Block can belong to only one FlowDocument. ToList takes a
                                    // snapshot, so the loop is not running over the source
                                    // collection while AddRange moves each block out of it.
                                    _observations.Blocks.AddRange(flowDocument.Blocks.ToList());
                                    // The empty paragraph separates one sub-document's text from
                                    // the next title.
                                    _observations.Blocks.Add(new Paragraph(new Run()));
                                }
                            }
                        }
                    }
                }
            }
        }

        private FlowDocument LoadFlowDocument(WpDocument doc)
        {
            var fd = new FlowDocument();
            using (var dbContext = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Only the document values whose PersistenceId is in RelevantPersistenceIds are
                // used. That filter runs in memory, after ToList, so every value row of the
                // document is fetched first.
                var dvs = dbContext.WpDocumentValues.Where(xx => xx.WpDocumentId == doc.Id).ToList().Where(xx => RelevantPersistenceIds.Contains(xx.PersistenceId));
                foreach (var dv in dvs)
                {
                    // Each matching value replaces fd, so when a document holds several relevant
                    // values only the last one read is returned.
                    fd = new FlowDocument();
                    TextRange tr = new TextRange(fd.ContentStart, fd.ContentEnd);
                    if (dv.ValueText != null)
                    {
                        using (MemoryStream ms = new MemoryStream(dv.ValueText))
                        {
                            tr.Load(ms, DataFormats.Xaml);
                        }
                        // Saved text that is only whitespace counts as no content. Returning an
                        // empty document lets GenerateObservations skip this entry without writing
                        // a heading for it.
                        if (String.IsNullOrWhiteSpace(tr.Text))
                        {
                            fd = new FlowDocument();
                        }
                    }
                }
            }

            return fd;
        }

        private Paragraph GetHeaderParagraph(string persistenceId)
        {

            // Persistence ids are matched ignoring case. Any id with no heading mapped here, such
            // as the Zusatz ids, uses the id itself as the heading text. A blank id gives null,
            // and the section is then skipped.
            if (!String.IsNullOrWhiteSpace(persistenceId))
            {
                string text = "";
                if (String.Equals(WpPersistenceId.ConsolidationImpactIII, persistenceId, StringComparison.OrdinalIgnoreCase))
                {
                    text = WpPersistenceId.Konzernrichtlinien;
                }
                else if (String.Equals(WpPersistenceId.ConsolidationImpactIV, persistenceId, StringComparison.OrdinalIgnoreCase))
                {
                    text = WpPersistenceId.Konsolidierungskreis;
                }
                else if (String.Equals(WpPersistenceId.ConsolidationImpactV, persistenceId, StringComparison.OrdinalIgnoreCase))
                {
                    text = WpPersistenceId.NeueRechtsvorschriften_BzwGesetze;
                }
                else if (String.Equals(WpPersistenceId.ConsolidationImpactVI, persistenceId, StringComparison.OrdinalIgnoreCase))
                {
                    text = WpPersistenceId.SonstigeÜberleitungspunkte;
                }
                else
                {
                    text = persistenceId;
                }
                if (!String.IsNullOrWhiteSpace(text))
                {
                    Run run = new Run();
                    run.Text = text;
                    run.FontSize = 12.0;
                    return new Paragraph(run);
                }

            }

            return null;
        }


        private Paragraph GetParagraph(WpDocument wpDocument)
        {
            if (String.Equals(wpDocument.Type, WpType.Layer2))
            {
                if (!String.IsNullOrWhiteSpace(wpDocument.Name))
                {
                    if (wpDocument.IsVisible)
                    {
                        Run run = new Run();
                        // The title is written without its heading numbering, in bold, to set it
                        // apart from the 12-point section heading.
                        run.Text = TextHelper.RemoveHeaderNumbering(wpDocument.Name);
                        run.FontWeight = FontWeights.Bold;
                        return new Paragraph(run);
                    }
                }
            }
            return null;
        }


        private FlowDocument GetFlowDocument(WpDocument wpDocument)
        {
            if (String.Equals(wpDocument.Type, WpType.Layer2))
            {
                if (!String.IsNullOrWhiteSpace(wpDocument.Name))
                {
                    if (wpDocument.IsVisible)
                    {
                        return LoadFlowDocument(wpDocument);
                    }
                }
            }
            return null;
        }


        public FlowDocument Observations
        {
            get
            {
                // The summary is built only while it is empty. If no section yields content, every
                // read of Observations queries the database again.
                if (_observations.Blocks.Count() == 0)
                {
                    GenerateObservations();
                }

                return _observations;
            }
        }
    }
}
#endif
