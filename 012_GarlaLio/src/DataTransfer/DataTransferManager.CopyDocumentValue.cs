/*
 * Copies one value into a target document's stored values. It creates the record when none matches
 * the document, persistence id and context id, and saves it through a new database connection.
 * Excel persistence ids store the value as blob text, replacing it for path ids or appending it to
 * the existing text for the rest, while other ids overwrite the control value. A document whose id
 * is already in copiedDocumentIds is skipped and the call returns true. A user refusal adds the id
 * there. Failures are logged and reported as false.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;
using GarlaLio.DataAccess;
using GarlaLio.DataAccess.DataModels.Attachments;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using EntityState = GarlaLio.DataAccess.DataModels.Utils.EntityState;
using GarlaLio.Services;
using LinqToDB;
using LinqToDB.Linq;
using System.Data.SqlClient;
using GarlaLio.Helpers.Query;
using System.Data.SqlTypes;
using GarlaLio.Services.Attachments.Transfering;
using DocumentFormat.OpenXml.Wordprocessing;
using System.Linq;
using System.Data.Common;

namespace GarlaLio.DataTransfer
{
    /// <summary>
    /// Represents an instance of the DataTransferManager manager
    /// </summary>
    public partial class DataTransferManager : DataTransferBase
    {
        #region ECLIPSE

        /// <summary>
        /// Datentransfers zwischen Jahresabschlüssen eines Mandanten pro Wpdokument
        /// </summary>
        public bool CopyDocumentValue(Jahresabschluss sourceJAP, Jahresabschluss targetJAP, WpDocument targetDocument, string _targetPersistenceId, string _targetContextId, string _value)
        {
            // Stays true unless the user declines or an exception occurs, and the caller receives
            // it as the success flag.
            var result = true;
            var local = WpSingleton.Instance;
            try
            {
                // Each call opens its own connection and disposes it on exit, and the target
                // document is attached before any query runs.
                using (var conn = new WpSoftDatabase(local.BuildCurrentConnectionString()))
                {
                    conn.Attach(targetDocument);
                    if (!copiedDocumentIds.Contains(targetDocument.Id))
                    {
                        // Matches on all three keys, and the first match is used if several exist.
                        var dbTargetValue = conn.WpDocumentValues.FirstOrDefault(i => i.WpDocumentId == targetDocument.Id && i.PersistenceId == _targetPersistenceId && i.ContextId == _targetContextId);
                        if (dbTargetValue == null)
                        {
                            // New records start in the New state with only the document id set;
                            // the persistence and context ids are filled in below for both
                            // branches.
                            dbTargetValue = new WpDocumentValue { EntityState = EntityState.New };
                            dbTargetValue.WpDocumentId = targetDocument.Id;
                            conn.Attach(dbTargetValue);
                        }
                        else
                        {
                            // A loaded value is written back as an update; the connection tracks no loaded entity.
                            dbTargetValue.EntityState = EntityState.Modified;
                            conn.Attach(dbTargetValue);
                        }

                        dbTargetValue.PersistenceId = _targetPersistenceId;
                        dbTargetValue.ContextId = _targetContextId;

                        // Excel ids are recognised by prefix, and an empty persistence id falls
                        // through to the else branch.
                        if (!string.IsNullOrEmpty(_targetPersistenceId) && _targetPersistenceId.StartsWith(WpKonstanten.PersistenceIds.EXCEL))
                        {
                            if (_targetPersistenceId.Contains(WpKonstanten.PersistenceIds.PATH))
                            {
                                if (!string.IsNullOrEmpty(_value))
                                {
                                    dbTargetValue.SetTextAsBlob(_value);
                                    dbTargetValue.IsValid = true;
                                }
                                else
                                {
                                    // An empty value leaves the stored blob as it was; only the
                                    // invalid reason is set, and the record still counts as valid.
                                    dbTargetValue.InvalidReason = WpKonstanten.InvalidReasons.TREIBERSYSTEM_GEAENDERT;
                                    dbTargetValue.IsValid = true;
                                }
                            }
                            else
                            {
                                // Appends rather than replaces: existing "A" with value "B"
                                // becomes "AB". Once the existing text exceeds 31000 characters,
                                // "\r\n" is placed before the new value. A null blob counts as
                                // empty.
                                var sTargetValue = dbTargetValue.GetControlValueBlobAsString() ?? string.Empty;
                                var sValue = _value;

                                if (sTargetValue.Length > 31000 && sTargetValue != sValue) sTargetValue = sTargetValue + "\r\n";

                                // Equal text is left unchanged, so copying the same short value
                                // twice does not double it; above 31000 characters the added
                                // separator makes the texts differ.
                                if (sTargetValue != sValue)
                                {
                                    dbTargetValue.SetTextAsBlob(sTargetValue + sValue);
                                    dbTargetValue.IsValid = true;
                                }
                            }
                            // Set for every Excel id, whichever branch ran above.
                            dbTargetValue.ControlValue = WpKonstanten.TracingTreiberViewModels.TREIBER_OHNE_AUSWAHL;
                        }
                        else
                        {
                            // Confirmation is asked only for this exact literal value, and only
                            // when the stored control value equals one of the two constants.
                            if (!string.IsNullOrEmpty(_value) && _value.Equals("Erika Muster"))
                            {
                                if (!string.IsNullOrEmpty(dbTargetValue.ControlValue))
                                {
                                    if (dbTargetValue.ControlValue.Equals(WpKonstanten.PersistenceIds.CATALOGS) || dbTargetValue.ControlValue.Equals(WpKonstanten.ContextIds.TREIBER_SAMMLUNG_LIST))
                                    {
                                        var message = "Für das Dokument \"" + targetDocument.Name + "\" ist im Zielmandanten bereits der Wert \"" + dbTargetValue.ControlValue + "\" hinterlegt. Neuer Wert: \"" + _value + "\". Möchten Sie den Eintrag für den Zielmandanten erstellen?";
                                        if (MinoTia.SynMessageBox.Show(message, WpKonstanten.HINWEIS, MessageBoxButton.YesNo, MinoTia.SynMessageBoxIcons.Question) == MinoTia.SynMessageBoxResult.No)
                                        {
                                            // Declining marks the document as handled and blocks
                                            // the save, so the control value overwritten below
                                            // changes only in memory.
                                            result = false;
                                            copiedDocumentIds.Add(targetDocument.Id);
                                        }
                                    }
                                }
                            }

                            dbTargetValue.ControlValue = _value;
                            dbTargetValue.InvalidReason = WpKonstanten.InvalidReasons.TREIBERSYSTEM_GEAENDERT;
                        }

                        // Skipped after a refusal, so nothing from this call reaches the database.
                        if (result == true) conn.SaveChanges();
                    }
                }
            }
            catch (Exception e)
            {
                if (log.IsErrorEnabled)
                {
                    log.Error(e);
                }
                // Exceptions are not rethrown, and the caller sees only false.
                result = false;
            }

            return result;
        }

        #endregion ECLIPSE
    }
}
