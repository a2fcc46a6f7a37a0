/*
 * Deletes a Mandant together with its year-end closings. It first locks the Mandant through a
 * short-lived database object and orders the closings so that each one comes before the closing it
 * refers to. It then optionally checks the closings and asks the user for confirmation. Finally it
 * deletes the closings and the Mandant tables in one SQL transaction, advancing a progress helper
 * after each deletion.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using log4net;
using MinoTia;
using GarlaLio.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Services.Mandants.Deleting;

public partial class MandantDeletionService : IMandantDeletionService
{
    private readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Tables that are cleared by Mandant Id after all closings are gone, in array order; the array
    /// length also sets StepsToDeleteCount.
    /// </summary>
    private readonly string[] _tableNames;

    public MandantDeletionService()
    {
        // The client row goes after its year-ends, which reference it.
        _tableNames = new[] { "Mandant" };
    }

    public int StepsToDeleteCount => _tableNames.Length;

    /// <summary>
    /// Returns false only when the transactional phase throws. An exception raised while locking is
    /// not caught here and reaches the caller.
    /// </summary>
    public bool DeleteMandant(Mandant mandant, bool askForConfirmationAndShowErrors)
    {
        var success = true;

        var helper = new ShowProgressHelper();
        var lockedJahresabschluesse = new List<Jahresabschluss>();

        // This database object is used only for locking and is disposed before any dialog opens;
        // deletion runs on a separate SqlConnection.
        var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
        try
        {
            LockHelper.LockMandant(db, mandant);

            // Ordered by year so a closing whose PreviousJahresabschlussId points to an already listed
            // closing is placed in front of it. Example: 2021 refers to 2020, so the list becomes
            // [2021, 2020] and the dependent closing is deleted first.
            var jahresabschluesse = mandant.Jahresabschluesse.OrderBy(x => x.Stichtag);

            foreach (var jahresabschluss in jahresabschluesse)
            {
                // A closing without a predecessor, or whose predecessor is not yet in the list,
                // gets -1 from FindIndex and is appended.
                var oldJahresabschluss = jahresabschluss.PreviousJahresabschlussId is null
                    ? -1
                    : lockedJahresabschluesse.FindIndex(x => x.Id == jahresabschluss.PreviousJahresabschlussId);

                if (oldJahresabschluss >= 0)
                {
                    // Inserting at the predecessor's index pushes the predecessor back by one. For
                    // example, a 2022 closing that refers to 2021 at index 0 turns [2021, 2020]
                    // into [2022, 2021, 2020].
                    lockedJahresabschluesse.Insert(oldJahresabschluss, jahresabschluss);
                }
                else
                {
                    lockedJahresabschluesse.Add(jahresabschluss);
                }
            }

            // One tick per client table plus one per closing (JahresabschlussHelper.Delete takes
            // one step), e.g. 1 + 3 closings.
            helper.Steps = this.StepsToDeleteCount + lockedJahresabschluesse.Count;
            // The step matches the locking; the message tells the user of it.
            helper.Step();
            helper.ShowMessage($"{mandant.MandantName} wurde gesperrt");
        }
        finally
        {
            db?.Dispose();
        }

        // When this returns false nothing is deleted, but the helper is still finished below.
        if (this.AskBeforeDeletingIfConversionNeeded(lockedJahresabschluesse, askForConfirmationAndShowErrors))
        {
            var connection = new SqlConnection(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                connection.Open();
                // If anything throws before Commit, disposing the uncommitted transaction rolls
                // back every deletion made so far.
                var sqlTransaction = connection.BeginTransaction();

                try
                {
                    // Each closing goes with its rows inside the transaction, in the order built above;
                    // a failing statement throws, so nothing is committed.
                    foreach (var jahresabschluss in lockedJahresabschluesse)
                    {
                        this.DeleteJahresabschluss(sqlTransaction, jahresabschluss.Id);
                        helper.Step();
                    }

                    if (success)
                    {
                        foreach (var table in this._tableNames)
                        {
                            // Runs only after every closing is deleted, because the closings
                            // reference the Mandant rows.
                            this.DeleteMandantenDaten(
                                sqlTransaction,
                                table,
                                mandant.Id);

                            helper.Step();
                        }

                        sqlTransaction.Commit();

                        helper.ShowMessage(
                            Holders.StringPool.ReadPackedString(52759));
                    }
                }
                finally
                {
                    sqlTransaction?.Dispose();
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                success = false;
            }
            finally
            {
                connection?.Dispose();
            }
        }

        helper.Finished();

        return success;
    }
    
    /// <summary>
    /// Returns true without checks when no confirmation is wanted. Otherwise the first closing
    /// found with LetztePosten, or else with Buchungen, triggers an OK-only message and blocks
    /// deletion. Only when neither is found does the user get a Yes/No choice.
    /// </summary>
    private bool AskBeforeDeletingIfConversionNeeded(
        List<Jahresabschluss> jahresabschluesse,
        bool askForConfirmation)
    {
        if (askForConfirmation &&
            jahresabschluesse.Any(j => j.LetztePosten.Any()))
        {
            SynMessageBox.Show(
                Holders.StringPool.ReadPackedString(52735),
                Holders.StringPool.ReadPackedString(48559),
                SynMessageBoxButtons.OK,
                SynMessageBoxIcons.Question);
            
            return false;
        }

        if (askForConfirmation &&
            jahresabschluesse.Any(j => j.Buchungen.Any()))
        {
            SynMessageBox.Show(
                Holders.StringPool.ReadPackedString(52738),
                Holders.StringPool.ReadPackedString(48559),
                SynMessageBoxButtons.OK,
                SynMessageBoxIcons.Question);
            
            return false;
        }

        if (askForConfirmation)
        {
            var result = SynMessageBox.Show(
                Holders.StringPool.ReadPackedString(71542),
                Holders.StringPool.ReadPackedString(48559),
                SynMessageBoxButtons.YesNo,
                SynMessageBoxIcons.Question);

            // Any answer other than Yes cancels the deletion.
            return result == SynMessageBoxResult.Yes;
        }

        return true;
    }
}
