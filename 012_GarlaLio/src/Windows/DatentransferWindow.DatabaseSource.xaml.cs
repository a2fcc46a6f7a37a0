/*
 * Reacts to a change of the source database in the data-transfer window by filling the client list
 * and presetting the transfer options. The selected WpSoftDb is kept in the window's database
 * field, and its DbType decides where clients come from: the current connection, the legacy
 * helper, or a context opened by database name. Afterwards the option checkboxes and their backing
 * flags are set, and the tab visibility is recalculated from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataTransfer;
using GarlaLio.Helpers.Query;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using LinqToDB;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für DatentransferWindow.xaml
    /// </summary>
    public partial class DatentransferWindow : Window
    {
        #region Code-Behind

        #region Events

        #region cbxDatabaseNameSource_SelectionChanged(object sender, SelectionChangedEventArgs e)

        private void cbxDatabaseNameSource_SelectionChanged(object sender,
            SelectionChangedEventArgs e)
        {
            if (sender as ComboBox != null)
            {
                // Reset before reading the selection, so a cleared selection leaves an Undefined
                // database and lands in the Undefined case. A selected item that is not a WpSoftDb
                // makes the field null, and nothing below runs.
                database = new WpSoftDb(WpSoftDbType.Undefined);

                if (e.AddedItems.Count > 0)
                    database = e.AddedItems[0] as WpSoftDb;

                if (database != null)
                {
                    switch (database.DbType)
                    {
                        case WpSoftDbType.WpSoft6:
                            using (
                                var mDb = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
                            {
                                // Uses the current connection string, not the selected database's
                                // name. Only named clients with at least one year-end whose
                                // BackupStatus is null are listed. ToList runs the query before
                                // the context is disposed.
                                mandantComboBox.ItemsSource =
                                    mDb.Mandants.Where(
                                        jP =>
                                        !String.IsNullOrEmpty(jP.MandantName)
                                        && jP.Jahresabschluesse.Any(
                                            bS =>
                                            bS.BackupStatus
                                            == null))
                                        .OrderBy(sO => sO.MandantName).ToList();
                            }

                            break;
                        // Legacy and other database types list only clients with a year-end whose
                        // backup has completed.
                        case WpSoftDbType.WpSoft4:
                        case WpSoftDbType.WpSoft5:
                            using (var legacyHelper = new WpSoftLegacyHelper(database.DbName))
                            {
                                // Calls GetJahresabschluesse once for each client that the filter
                                // checks, so the list is built from one lookup per client.
                                mandantComboBox.ItemsSource =
                                    legacyHelper.GetMandanten().Where(
                                        bP =>
                                        legacyHelper.GetJahresabschluesse(bP.OriginalMandantId).Any(j => j.BackupStatus ==
                                        (int)BackupStatus.BackupCompleted)).OrderBy(
                                            sO => sO.MandantName);
                            }

                            break;
                        case WpSoftDbType.Undefined:
                            // An empty string is a sequence with no characters, so the client list
                            // shows no entries.
                            mandantComboBox.ItemsSource =
                                string.Empty;
                            break;
                        default:
                            using (var qB = new QueryBuilder())
                            {
                                // LoadWith fetches each client's year-ends together with the
                                // client, and ToList brings all clients into memory. The backup
                                // filter that follows therefore runs in memory, not in the
                                // database.
                                IEnumerable<Mandant> mandantenQuery =
                                    WpSingleton.CreateDbContext(database.DbName).Mandants.LoadWith(m => m.Jahresabschluesse).ToList();

                                mandantenQuery =
                                    mandantenQuery.Where(
                                        bP => bP.Jahresabschluesse.Any(j => j.BackupStatus == (int)BackupStatus.BackupCompleted));

                                List<Mandant> mandanten = mandantenQuery.OrderBy(
                                    sO => sO.MandantName).ToList();

                                mandantComboBox.ItemsSource = mandanten;
                            }

                            break;
                    }

                    // The first option starts checked only when the source has the same type as
                    // the client's own database. For example, a WpSoft6 source on a WpSoft6 client
                    // gives true. lastCheckState is set together with the box so both stay equal.
                    if (database.DbType != WpSoftDbType.Undefined
                        && database.DbType == WpSingleton.Instance.ClientDbType)
                    {
                        firstOptionCheckBox.IsChecked = true;
                        lastCheckState = true;
                    }
                    else
                    {
                        firstOptionCheckBox.IsChecked = false;
                        lastCheckState = false;
                    }

                    // When the attachment module is inactive, the attachments checkbox and
                    // IncludeAttachments keep their previous values.
                    if (WpSingleton.IsAttachmentModuleActive)
                    {
                        if (database.DbType != WpSoftDbType.Undefined
                            && database.DbType == WpSingleton.Instance.ClientDbType)
                        {
                            attachmentsCheckBox.IsChecked = true;
                            IncludeAttachments = true;
                        }
                        else
                        {
                            attachmentsCheckBox.IsChecked = false;
                            IncludeAttachments = false;
                        }
                    }

                    // Runs last because the visibility depends on the option values set just
                    // above.
                    UpdateDocumentsTabVisibility();
                    UpdateExtraTabVisibility();
                }
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
