/*
 * Copies stored field values of one document from legacy WpSoft3 SQL tables into a WpDocument.
 * AddDocumentValuesToWpDocument uses the document's class name to choose which sub-pages to
 * import. For each sub-page it looks up a table name and a lookup dictionary and passes them to
 * AddSingleDocumentValuesToWpDocument. That method queries the table for the source
 * Jahresabschluss and its MandantId and appends the converted values to the document. The unit of
 * work is saved after every sub-page. All queries run on the connection member, which Dispose
 * closes, so every import must finish before disposal.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Controls;
using System.Windows.Forms;
using GarlaLio.Documents;
using GarlaLio.Documents.GoingConcern;
using GarlaLio.Documents.Unregelmaessigkeiten;

namespace GarlaLio.Models
{
    public partial class WpSoft3LegacyHelper : IDisposable
    {
        /// <summary>
        /// Returns the mapped table name for a class name, or null when the name is null, empty or
        /// not a key. Returning null instead of indexing lets the default branch below reach
        /// AddSingleDocumentValuesToWpDocument, which then skips the import.
        /// </summary>
        public static string GetWpSoft3TableName(string fullClassName)
        {
            if (string.IsNullOrEmpty(fullClassName) == false)
            {
                if (WpSoft3TableNames.ContainsKey(fullClassName) == true)
                {
                    return WpSoft3TableNames[fullClassName];
                }
            }
            return null;
        }
        /// <summary>
        /// Imports every sub-page that belongs to the document's class, saving after each one. Only
        /// the main pages named in the cases import fixed sub-pages and return. Any other name
        /// takes the default branch and imports the document's own table. Only "PrueffeldMainPage"
        /// breaks out of the switch and runs the risk and test sections below.
        /// </summary>
        public void AddDocumentValuesToWpDocument(WpModelUnitOfWork uow, Jahresabschluss sourceJAP, WpDocument document)
        {
            WpDefaultDocument defDoc = document.WpDefaultDocument;
            string documentNamespace = defDoc.ClassNameSpace;
            string documenttName = defDoc.ClassName;
            string documentFullName = defDoc.FullClassName;
            string sourceTableName = "";
            Dictionary<string, string> dict = null;
            // The Id is kept apart from the entity, so the document can be fetched again after the
            // local reference is dropped in the sections below.
            Guid documentId = document.Id;
            switch (defDoc.ClassName)
            {
                case "PrueffeldMainPage":
                    break;
                case "KMUKomplexitaetMainPage":
                    dict = GetWpSoft3Dictionary(documentFullName + "|KMUKriterienPage");
                    // Table keys combine the full class name, a bar and the sub-page name. For a
                    // FullClassName "A.KMUKomplexitaetMainPage" the key is
                    // "A.KMUKomplexitaetMainPage|KMUKriterienPage". The indexer is used directly,
                    // so a missing key is not turned into null as it is in GetWpSoft3TableName.
                    sourceTableName = WpSoft3TableNames[documentFullName + "|KMUKriterienPage"];
                    // The third argument is the context id handed to the value conversion. It is a
                    // fixed legacy class name, separate from the key used for the table lookup.
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.KMUKriterienPage", documentFullName, sourceTableName, dict);
                    // Saving before the second sub-page is read commits the first sub-page's
                    // values on their own.
                    uow.SaveChanges();
                    dict = GetWpSoft3Dictionary(documentFullName + "|KomplexitaetITPage");
                    sourceTableName = WpSoft3TableNames[documentFullName + "|KomplexitaetITPage"];
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.KomplexitaetITPage", documentFullName, sourceTableName, dict);
                    uow.SaveChanges();
                    return;
                case "UnregelmaessigkeitenMainPage":
                    dict = GetWpSoft3Dictionary(documentFullName + "|EinschaetzungUnregelmaessigkeitenPage");
                    sourceTableName = WpSoft3TableNames[documentFullName + "|EinschaetzungUnregelmaessigkeitenPage"];
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.Unregelmaessigkeiten.EinschaetzungUnregelmaessigkeitenPage", documentFullName, sourceTableName, dict);
                    uow.SaveChanges();
                    dict = GetWpSoft3Dictionary(documentFullName + "|AufdeckungVonUnregelmaessigkeitenPage");
                    sourceTableName = WpSoft3TableNames[documentFullName + "|AufdeckungVonUnregelmaessigkeitenPage"];
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.Unregelmaessigkeiten.AufdeckungVonUnregelmaessigkeitenPage", documentFullName, sourceTableName, dict);
                    uow.SaveChanges();
                    return;
                case "GoingConcernMainPage":
                    dict = GetWpSoft3Dictionary(documentFullName + "|EinschaetzungGoingConcernPage");
                    sourceTableName = WpSoft3TableNames[documentFullName + "|EinschaetzungGoingConcernPage"];
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.GoingConcern.EinschaetzungGoingConcernPage", documentFullName, sourceTableName, dict);
                    uow.SaveChanges();
                    dict = GetWpSoft3Dictionary(documentFullName + "|PruefungGoingConcernPage");
                    sourceTableName = WpSoft3TableNames[documentFullName + "|PruefungGoingConcernPage"];
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.GoingConcern.PruefungGoingConcernPage", documentFullName, sourceTableName, dict);
                    uow.SaveChanges();
                    return;
                case "BerichtskritikMainPage":
                    dict = GetWpSoft3Dictionary(documentFullName + "|BerichtskritikPage");
                    sourceTableName = WpSoft3TableNames[documentFullName + "|BerichtskritikPage"];
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.Berichtskritik.BerichtskritikPage", documentFullName, sourceTableName, dict);
                    uow.SaveChanges();
                    dict = GetWpSoft3Dictionary(documentFullName + "|VerzichtBerichtskritikPage");
                    sourceTableName = WpSoft3TableNames[documentFullName + "|VerzichtBerichtskritikPage"];
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.Berichtskritik.VerzichtBerichtskritikPage", documentFullName, sourceTableName, dict);
                    uow.SaveChanges();
                    dict = GetWpSoft3Dictionary(documentFullName + "|DurchfuehrungBerichtskritikPage");
                    sourceTableName = WpSoft3TableNames[documentFullName + "|DurchfuehrungBerichtskritikPage"];
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.Berichtskritik.DurchfuehrungBerichtskritikPage", documentFullName, sourceTableName, dict);
                    uow.SaveChanges();
                    return;
                default:
                    dict = GetWpSoft3Dictionary(documentFullName);
                    // Here the context id equals the document's own full class name. An unmapped
                    // name yields a null table name, so nothing is imported, but the unit of work
                    // is still saved.
                    AddSingleDocumentValuesToWpDocument(sourceJAP, document, documentFullName, documentFullName, GetWpSoft3TableName(documentFullName), dict);
                    uow.SaveChanges();
                    return;
            }
            #region Inhärentes Risiko (dünne Pages)
            // This dictionary is shared by all documents under one fixed key, while the table
            // still depends on the document's full class name.
            dict = GetWpSoft3Dictionary("WpSoft.Documents.InhaerentesRisikoPage");
            sourceTableName = WpSoft3TableNames[documentFullName + "|InhaerentesRisikoPage"];
            AddSingleDocumentValuesToWpDocument(sourceJAP, document, "WpSoft.Documents.InhaerentesRisikoPage", documentFullName, sourceTableName, dict);
            uow.SaveChanges();
            // Drops the local entity, forces a collection and waits for finalizers, then fetches
            // the document again by its Id. The next section therefore appends to the instance the
            // unit of work returns after the save. Each later section repeats this step.
            document = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            document = uow.FindById<WpDocument>(documentId);
            #endregion
            #region Inhärentes Risiko (mit Zielen)
            string contextId = string.Empty;
            // Only these three namespaces use the GuV variant of the goal page. For example, a
            // namespace of "WpSoft.Documents.Personal" gives
            // "WpSoft.Documents.InhaerentesRisikoZielePageGuV", and any other namespace gives the
            // plain page.
            if (documentNamespace == "WpSoft.Documents.SonstigeBetrieblErtraege" || documentNamespace == "WpSoft.Documents.Personal" || documentNamespace == "WpSoft.Documents.SonstigeBetrieblAufwendungen")
            {
                contextId = "WpSoft.Documents.InhaerentesRisikoZielePageGuV";
            }
            else
            {
                contextId = "WpSoft.Documents.InhaerentesRisikoZielePage";
            }
            dict = GetWpSoft3Dictionary(contextId);
            // Whichever variant is chosen, the table key always ends in
            // "|InhaerentesRisikoZielePage". Only the dictionary and the context id differ.
            sourceTableName = WpSoft3TableNames[documentFullName + "|InhaerentesRisikoZielePage"];
            AddSingleDocumentValuesToWpDocument(sourceJAP, document, contextId, documentFullName, sourceTableName, dict);
            uow.SaveChanges();
            document = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            document = uow.FindById<WpDocument>(documentId);
            #endregion
            #region Kontrollrisiko
            // The context id is built from the namespace. A namespace "N" gives
            // "N.KontrollRisikoPage", while the dictionary and the table are keyed by the full
            // class name.
            contextId = documentNamespace + ".KontrollRisikoPage";
            dict = GetWpSoft3Dictionary(documentFullName + "|KontrollRisikoPage");
            sourceTableName = WpSoft3TableNames[documentFullName + "|KontrollRisikoPage"];
            AddSingleDocumentValuesToWpDocument(sourceJAP, document, contextId, documentFullName, sourceTableName, dict);
            uow.SaveChanges();
            document = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            document = uow.FindById<WpDocument>(documentId);
            #endregion
            #region Fehlerrisiko
            contextId = "WpSoft.Documents.FehlerrisikoRisikoPage";
            dict = GetWpSoft3Dictionary("WpSoft.Documents.FehlerrisikoRisikoPage");
            sourceTableName = WpSoft3TableNames[documentFullName + "|FehlerrisikoRisikoPage"];
            AddSingleDocumentValuesToWpDocument(sourceJAP, document, contextId, documentFullName, sourceTableName, dict);
            uow.SaveChanges();
            document = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            document = uow.FindById<WpDocument>(documentId);
            #endregion

            #region Einzelfallprüfung (wenn vorhanden)
            // Both the context id and the keys depend on this document, as in the Kontrollrisiko
            // section.
            contextId = documentNamespace + ".EinzelfallPruefungPage";
            dict = GetWpSoft3Dictionary(documentFullName + "|EinzelfallPruefungPage");
            sourceTableName = WpSoft3TableNames[documentFullName + "|EinzelfallPruefungPage"];
            AddSingleDocumentValuesToWpDocument(sourceJAP, document, contextId, documentFullName, sourceTableName, dict);
            uow.SaveChanges();
            document = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            document = uow.FindById<WpDocument>(documentId);
            #endregion

            #region AP Deckblatt (wenn vorhanden)
            // A fixed context id and dictionary key, with the table looked up per document.
            contextId = "WpSoft.Documents.ApDeckblattPage";
            dict = GetWpSoft3Dictionary("WpSoft.Documents.ApDeckblattPage");
            sourceTableName = WpSoft3TableNames[documentFullName + "|ApDeckblattPage"];
            AddSingleDocumentValuesToWpDocument(sourceJAP, document, contextId, documentFullName, sourceTableName, dict);
            uow.SaveChanges();
            document = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            document = uow.FindById<WpDocument>(documentId);
            #endregion
        }
        /// <summary>
        /// Appends to the document one converted value per row of sourceTableName that matches the
        /// source Jahresabschluss. The method does nothing when the table name is null or empty,
        /// when dict is null, or when fullClassName is null or empty. It does not save; the caller
        /// calls SaveChanges afterwards.
        /// </summary>
        public void AddSingleDocumentValuesToWpDocument(Jahresabschluss sourceJAP, WpDocument document, string contextId, string fullClassName, string sourceTableName, Dictionary<string, string> dict)
        {
            if (string.IsNullOrEmpty(sourceTableName) == false)
            {
                if (dict != null)
                {
                    if (string.IsNullOrEmpty(fullClassName) == false)
                    {
                        SqlDataReader sqlReader = null;
                        SqlCommand sqlcmd = null;

                        try
                        {
                            sqlcmd = connection.CreateCommand();
                            // Only the table name is joined into the SQL text. The two ids are
                            // bound as parameters.
                            sqlcmd.CommandText = @" SELECT ControlsId, ControlName, IstChk, IstCbo, IstTxt, IstMaskedText, ControlValueCheckBox, ControlValueTextBox, ControlValueCbo, ControlValueMaskedText, JahresabschlussId, MandantId, Version " +
                                                    " FROM " + sourceTableName +
                                                    " WHERE MandantId = @mandantId AND JahresabschlussId = @jahresabschlussId";
                            // Both ids are sent as strings, not in their own types.
                            sqlcmd.Parameters.AddWithValue("@mandantId", Convert.ToString(sourceJAP.MandantId));
                            sqlcmd.Parameters.AddWithValue("@jahresabschlussId", Convert.ToString(sourceJAP.Id));
                            sqlReader = sqlcmd.ExecuteReader();
                            while (sqlReader.Read())
                            {
                                WpSoft3_DocumentValue sourceDocVal = new WpSoft3_DocumentValue(sqlReader);
                                // Each row is wrapped in WpSoft3_DocumentValue and converted using
                                // the dictionary, passed by ref, and the context id. A null result
                                // means the row gives no value, so it is skipped rather than
                                // added.
                                WpDocumentValue val = sourceDocVal.ToWpDocumentValue(ref dict, contextId, true);
                                if (val != null)
                                {
                                    document.WpDocumentValues.Add(val);
                                }
                                sourceDocVal = null;
                            }
                        }
                        finally
                        {
                            // The reader is closed before the command is disposed. The null checks
                            // cover a failure in CreateCommand or ExecuteReader before these were
                            // assigned.
                            if (sqlReader != null)
                            {
                                sqlReader.Close();
                                sqlReader.Dispose();
                                sqlReader = null;
                            }

                            if (sqlcmd != null)
                            {
                                sqlcmd.Dispose();
                                sqlcmd = null;
                            }

                            // Runs whether the import succeeded or failed. Application.DoEvents
                            // processes pending Windows Forms messages between table imports.
                            GC.Collect();
                            GC.WaitForPendingFinalizers();
                            Application.DoEvents();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Closes and disposes the connection that every import uses. No import can run on this
        /// instance afterwards.
        /// </summary>
        public void Dispose()
        {
            connection.Close();
            connection.Dispose();
        }
    }
}
