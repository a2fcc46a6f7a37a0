/*
 * Builds WPF FlowDocument content for a management letter from a WpDocument's list of tagged
 * entries (DocContent), using fixed rules to pick which tag and value name pairs get rendered.
 * GetFlowDocumentForManagementLetter is the entry point. It merges a text part from
 * FillFlowDocumentForManagementLetter with a second part from
 * CheckDefaultDocumentForManagementLetter. Each of these picks a pair from the document's
 * default-document Guid and from marker entries, then hands it to GetFlowDocumentOfDocumentValue.
 * For other default documents, the lazily built DocDictionary maps (Guid, caption) to value names;
 * ConvertTagToPredicate fills it, and GetFlowDocumentFromValue reads it, so the former must run
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using GarlaLio.Models;
using System.Windows;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;
using GarlaLio.DataAccess;
using System.Data;
using System.Data.SqlClient;
using GarlaLio.Models.Entities;
using System.Windows.Documents;
using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;

namespace GarlaLio.Reports.WordReports
{
    public partial class ManagementLetter : WordReportBasic
    {
        /// <summary>
        /// Maps a (default-document Guid, caption) key to a value name. It stays null until
        /// ConvertTagToPredicate first calls FillDictionary, and it is then kept for the lifetime
        /// of this instance.
        /// </summary>
        private Dictionary<Tuple<Guid, string>, string> DocDictionary;

        #region Protected Methods

        /// <summary>
        /// Loads the given file as this report's document when the report is built.
        /// </summary>
        public ManagementLetter(string filename)
        {
            LoadDocument(filename);
        }

        protected ManagementLetter() : base()
        {
        }

        /// <summary>
        /// Success is whatever ExecuteSpScalar reports for this stored procedure name.
        /// </summary>
        public override bool GenerateReport()
        {
            return ExecuteSpScalar("Erpr_TT_ManagementLetters_for_DPL");
        }

        public override FlowDocument GetFlowDocument(WpDocument doc)
        {
            return FillFlowDocument(doc);
        }
        /// <summary>
        /// Returns null only when both parts are null. When both exist, the text part comes first,
        /// then a paragraph holding a single line break, then the second part.
        /// </summary>
        public FlowDocument GetFlowDocumentForManagementLetter(WpDocument doc)
        {
            var mainDoc = FlowDocumentHelper.CreateFlowDocument();
            var textDoc = FillFlowDocumentForManagementLetter(doc);
            var belegDoc = CheckDefaultDocumentForManagementLetter(doc);
            if (textDoc != null)
                Collections.AddRange(mainDoc.Blocks, textDoc.Blocks.ToList());
            if (belegDoc != null)
            {
                // The separator is added only if the text part contributed blocks, so an empty or
                // missing text part leaves no leading blank line.
                if (mainDoc.Blocks.Any())
                    mainDoc.Blocks.Add(new Paragraph(new LineBreak()));
                Collections.AddRange(mainDoc.Blocks, belegDoc.Blocks.ToList());
            }

            if (belegDoc == null && textDoc == null)
                return null;
            return mainDoc;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// A DocFlag entry takes priority over the Lagebericht check. Both DocFlag branches read
        /// the "AnhangValue" value and differ only in tag. Without either condition, null is
        /// returned.
        /// </summary>
        private FlowDocument CheckDefaultDocumentForManagementLetter(WpDocument doc)
        {
            if (ContainsDocFlag(doc))
            {
                if (doc.DocId.Default.Equals(WpDefaultDocumentGuid.PruefungAnhang))
                {
                    return GetFlowDocumentOfDocumentValue(doc, "AnhangText", "AnhangValue");
                }
                return GetFlowDocumentOfDocumentValue(doc, "BelegeText", "AnhangValue");

            }
            // The tag is composed from the document id. For example, Name "A" and Number 3 give
            // "ALageberichtPruefungTitel3".
            if (IsLageberichtPruefung(doc))
            {
                return GetFlowDocumentOfDocumentValue(doc, doc.DocId.Name + "LageberichtPruefungTitel" + doc.DocId.Number, "LageberichtDocValue");
            }
            return null;
        }
        /// <summary>
        /// Chooses content by default-document kind. PruefungLagebericht documents are decided by
        /// their applicability entry. All others first try the DocDictionary mapping, then the
        /// Anhang/Belege marker. Null is returned when nothing applies, including an applicability
        /// value matching neither known option.
        /// </summary>
        private FlowDocument FillFlowDocumentForManagementLetter(WpDocument doc)
        {
            if (WpDefaultDocumentGuid.PruefungLagebericht.Equals(doc.DefaultDocumentId))
            {
                // Only the first entry captioned "LageberichtApplicability" is considered; if none
                // exists, the method falls through to null.
                var Applicability = doc.DocContent.FirstOrDefault(s => "LageberichtApplicability".Equals(s.Caption));
                if (Applicability != null)
                {
                    if (LageberichtApplicability.Es_wurde_eigener_Lagebericht_erstellt.Equals(Applicability.Value))
                    {
                        return GetFlowDocumentOfDocumentValue(doc, "LageberichtDocEigener", "Erkl_ErstpruefungValue_WP_Lagebericht");
                    }
                    // In this case two parts are joined: the consent text first, then the
                    // own/foreign report part.
                    if (LageberichtApplicability.Das_Unternehmen_hat_der_Konzernabschlussprüferin_oder_dem_Konzernabschlussprüfer_zugestimmt.Equals(Applicability.Value))
                    {
                        var doc1 = GetFlowDocumentOfDocumentValue(doc, "FremderLageberichtNurZustimmung", "Erkl_ErstpruefungValue_WP_Lagebericht");
                        var doc2 = GetFlowDocumentOfDocumentValue(doc, "LageberichtDocEigener", "LageberichtDocFremd");
                        if (doc2 != null)
                        {
                            // An empty document is created only when the first part is null, so
                            // the second part can still be returned on its own.
                            if (doc1 == null)
                                doc1 = FlowDocumentHelper.CreateFlowDocument();
                            Collections.AddRange(doc1.Blocks, doc2.Blocks.ToList());
                        }
                        return doc1;
                    }
                }
            }
            else
            {
                // Only nullness of the predicate matters here. Non-null means at least one
                // DocDictionary key carries this document's DefaultDocumentId, which also
                // guarantees that DefaultDocumentId has a value when GetFlowDocumentFromValue
                // reads it.
                var predicate = ConvertTagToPredicate(doc);
                if (predicate != null)
                {
                    return GetFlowDocumentFromValue(doc);
                }
                if (IsLageberichtDoc(doc))
                {
                    if (doc.DocId.Default.Equals(WpDefaultDocumentGuid.PruefungAnhang))
                    {
                        return GetFlowDocumentOfDocumentValue(doc, "AnhangText", "Erkl_ErstpruefungValue_WP_Lagebericht");
                    }
                    return GetFlowDocumentOfDocumentValue(doc, "BelegeText", "Erkl_ErstpruefungValue_WP_Lagebericht");

                }
            }
            return null;
        }

        /// <summary>
        /// True when any entry has caption "MindPruef", a value of "ValueOption1" or
        /// "ValueOption2", and a tag that contains "BelegeText" anywhere or equals "AnhangText"
        /// exactly. Tag is read without a null check.
        /// </summary>
        private bool IsLageberichtDoc(WpDocument doc)
        {
            var val = doc.DocContent.Where(s => (s.Tag.Contains("BelegeText") || s.Tag == "AnhangText") && s.Caption == "MindPruef" && (s.Value == "ValueOption1" || s.Value == "ValueOption2")).Any();
            return val;
        }

        /// <summary>
        /// The value is trimmed before comparison, so " DocFlagValue " still matches, and a null
        /// value is skipped rather than trimmed.
        /// </summary>
        private bool ContainsDocFlag(WpDocument doc)
        {
            var val = doc.DocContent.Where(s => s.Tag == "DocFlagTag" && s.Caption == "DocFlag" && s.Value != null && s.Value.Trim() == "DocFlagValue").Any();
            return val;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each (Guid, caption) pair must stay unique.
        /// One Guid may own several captions, as Inventurbeobachtung does with three, and one
        /// caption may serve several Guids, as "MindPruef" does.
        /// </summary>
        private void FillDictionary()
        {
            DocDictionary = new Dictionary<Tuple<Guid, string>, string>();
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BesonderheitenErstpruefung, "BusErstpruef"), "Erstprüfung_PruefungsAnsatz_Besonderheiten_Erstpruefung");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.VorabdurchfuehrungMindestpruefung, "MindPruef"), "Erkl_ErstpruefungValue_WP_Lagebericht");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.EreignisseBilanzstichtag, "BusErstpruef"), "Erstprüfung_PruefungsAnsatz_Ereignisse_bis_Bilanzstichtag");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.HGrG, "MindPruef"), "Erkl_ErstpruefungValue_WP_Lagebericht");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BesonderheitenKmoKapitalGesellschaften, "MindPruef"), "Erkl_ErstpruefungValue_WP_Lagebericht");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.Inventurbeobachtung, "InventBeob"), "Erstprüfung_PruefungsAnsatz_Inventurbeobachtung");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.Inventurbeobachtung, "InventVorb"), "Erstprüfung_PruefungsAnsatz_Inventur_Vorbereitung");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.Inventurbeobachtung, "Inventurverf"), "Erstprüfung_PruefungsAnsatz_Inventurverfahren");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestKassa"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Kassa");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestBank"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Bank");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestOrgHand"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Organ_Handlungsbevollmaechtigt_Mitarbeiter");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestAnw"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Rechtsanwalt");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestPrissarze"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Prisseur_Arzt");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestVerw"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Verwalter");
            DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestKredi"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Kreditinstitut");
            // Env.Current.IsDeutsch is read only at fill time. These four entries are added only
            // if it is true then, and a later change does not rebuild the table.
            if (Env.Current.IsDeutsch)
            {
                DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestTreu"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Treuhaender");
                DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestFinanz"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_Finanzamt");
                DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.BestaetigungenDritter, "BestSozVers"), "Erstprüfung_PruefungsAnsatz_Bestaetigung_SozialVersicherungstraeger");
                DocDictionary.Add(new Tuple<Guid, string>(WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision, "MindPruef"), "Erkl_ErstpruefungValue_WP_Lagebericht");
            }
        }

        /// <summary>
        /// Returns null for a null document or when no key matches. Otherwise it compiles a test on
        /// WpDocumentValue.Value against every caption of the matching keys. For
        /// Inventurbeobachtung, that is s =&gt; s.Value == "InventBeob" | s.Value == "InventVorb" |
        /// s.Value == "Inventurverf".
        /// </summary>
        private Func<WpDocumentValue, bool> ConvertTagToPredicate(WpDocument document)
        {
            if (document != null)
            {
                if (DocDictionary == null)
                    FillDictionary();
                // Only keys whose Guid equals this document's DefaultDocumentId take part. A
                // document without a DefaultDocumentId matches no key.
                var list = DocDictionary.Keys.Where(s => document.DefaultDocumentId.HasValue && s.Item1.Equals(document.DefaultDocumentId.Value)).Select(s => s.Item2).ToList();
                if (list.Any())
                {
                    // The parameter and the member access are built once and shared by every
                    // equality term, so the lambda has a single parameter "s".
                    ParameterExpression paramExpr = Expression.Parameter(typeof(WpDocumentValue), "s");
                    Expression orExpr = null;
                    var memberExpr = Expression.PropertyOrField(paramExpr, "Value");
                    foreach (var c in list)
                    {
                        ConstantExpression constantExpr =
                            Expression.Constant(c);
                        BinaryExpression equalExpr =
                            Expression.Equal(memberExpr, constantExpr);
                        // The first term seeds the chain; each later one is joined with
                        // Expression.Or. On bool operands this evaluates both sides and is true if
                        // either is.
                        orExpr = orExpr == null ? equalExpr :
                            Expression.Or(orExpr, equalExpr);
                    }

                    Expression exp1 = orExpr;
                    var lambda = Expression.Lambda<Func<WpDocumentValue, bool>>
                         (exp1, new[] { paramExpr });
                    // Compiling happens on every call, since the delegate is not cached.
                    return lambda.Compile();
                }
            }
            return null;
        }

        /// <summary>
        /// Walks GetDocumentValues in order and appends the blocks for each mapped caption. The
        /// result stays null unless at least one lookup yields a non-null document.
        /// </summary>
        private FlowDocument GetFlowDocumentFromValue(WpDocument doc)
        {
            FlowDocument mainDoc = null;
            if (doc != null)
            {
                List<WpDocumentValue> DocValues = GetDocumentValues(doc);
                if (DocValues != null)
                {
                    foreach (var value in DocValues)
                    {
                        // Entries with a null or empty caption cannot form a key and are skipped.
                        if (!string.IsNullOrEmpty(value.Caption))
                        {
                            string toVal;
                            // The key pairs this document's DefaultDocumentId with the entry's
                            // caption. The entry's own tag, plus the mapped value name, are passed
                            // on. A mapping to an empty string counts as absent.
                            if (DocDictionary.TryGetValue(new Tuple<Guid, string>(doc.DefaultDocumentId.Value, value.Caption), out toVal) && !string.IsNullOrEmpty(toVal))
                            {
                                var doc1 = GetFlowDocumentOfDocumentValue(doc, value.Tag, toVal);

                                // The container is created lazily, at the first non-null part, so
                                // a document where no part renders yields null instead of an empty
                                // FlowDocument.
                                if (mainDoc == null && doc1 != null)
                                {
                                    mainDoc = FlowDocumentHelper.CreateFlowDocument();
                                }

                                if (doc1 != null)
                                {
                                    Collections.AddRange(mainDoc.Blocks, doc1.Blocks.ToList());
                                }
                            }
                        }
                    }
                }
            }
            return mainDoc;
        }
        #endregion
    }
}
