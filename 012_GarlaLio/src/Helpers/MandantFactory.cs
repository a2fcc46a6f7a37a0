using GalaSoft.MvvmLight.Messaging;
using MinoTia;
using System;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using WpSoft.Properties;

namespace GarlaLio.Helpers
{
    public static class MandantFactory
    {
        /// <summary>
        /// Returns the new statement, or null when one already exists for the client or when
        /// SaveNewJahresabschluss reports success.
        /// </summary>
        public static Jahresabschluss CreateJahresabschluss(Mandant mandant, DateTime selectedDate, bool quiet, bool linkPreviousJahresabschluss)
        {
            Jahresabschluss jahresabschluss = null;
            var db = new WpSoftDatabase(Properties.Settings.Default.DBConnectionString);
            try
            {
                if (mandant.Year.HasValue)
                {
                    // The existence check only runs when the client has a Year; otherwise a
                    // statement is always created.
                    if (db.Jahresabschlusses.Exists(mandant))
                    {
                        if (!quiet)
                            SynMessageBoxes.ShowError(Resources.ErrorCreatingJahresabschlussExistsText, Resources.ErrorCreatingJahresabschlussExistsHeader);
                        return jahresabschluss;
                    }
                }

                jahresabschluss = new Jahresabschluss();
                jahresabschluss.Jahr = selectedDate;

                if (linkPreviousJahresabschluss)
                {
                    jahresabschluss.LinkPreviousJahresabschluss = true;
                }

                if (db.SaveNewJahresabschluss(mandant, jahresabschluss))
                {
                    if (!quiet)
                    {
                        SynMessageBoxResult messageBoxResult = SynMessageBoxes.ShowMessage(Resources.JahresabschlussSavingSucceededText, Resources.JahresabschlussSavingSucceededHeader);
                    }
                    // Clearing the reference here skips the transaction block below, so that block
                    // runs only when SaveNewJahresabschluss returns false.
                    jahresabschluss = null;
                }
                if (jahresabschluss != null)
                {
                    try
                    {
                        // Client, statement and the linked previous statement are saved in one
                        // transaction.
                        db.BeginTransaction();
                        jahresabschluss.Mandant = mandant;
                        jahresabschluss.Mandant_Id = mandant.Mandant_Id;
                        if (mandant.WpDocuments == null)
                            mandant.WpDocuments = new System.Collections.ObjectModel.Collection<WpDocument>();
                        mandant.WpDocuments.Add(jahresabschluss);
                        db.Save(mandant);
                        db.Save(jahresabschluss);
                        if (linkPreviousJahresabschluss)
                        {
                            // The previous statement is taken from application settings and must
                            // be set whenever linking is requested.
                            Settings.Default.PreviousJahresabschluss.NextJahresabschluss_Id = jahresabschluss.Mandant_Id;
                            db.Save(Settings.Default.PreviousJahresabschluss);
                        }
                        // Other view models receive the new statement through the MVVM Light
                        // messenger.
                        Messenger.Default.Send(new WpDocument[] { jahresabschluss });
                    }
                    finally
                    {
                        // Commit runs in finally, so changes saved before an exception are still
                        // committed.
                        db.Commit();
                    }
                }
            }
            finally
            {
                if (db != null)
                    db.Dispose();
            }
            return jahresabschluss;
        }

        /// <summary>
        /// Creates an unsaved client with the configured statement class; with no Year set, the
        /// existence check is skipped.
        /// </summary>
        public static Jahresabschluss CreateMandantWithJahresabschluss(string mandantName, DateTime selectedDate, bool quiet, bool linkPreviousJahresabschluss)
        {
            Mandant newMandant = new Mandant();
            newMandant.Name = mandantName;
            newMandant.JahresabschlussClass = Settings.Default.JahresabschlussTypeClass;
            Mandant mandant = newMandant;

            return CreateJahresabschluss(mandant, selectedDate, quiet, linkPreviousJahresabschluss);
        }

    }
}
