using GalaSoft.MvvmLight.Messaging;
using MinoTia;
using System;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.DataAccess.DataModels.Utils;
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
            var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            try
            {
                if (mandant.MandantName != null)
                {
                    // The existence check (a client of the same name) only runs when the client has a
                    // name; otherwise a statement is always created.
                    if (db.Exists(mandant))
                    {
                        if (!quiet)
                            SynMessageBox.Show(Resources.ErrorCreatingJahresabschlussExistsText, Resources.ErrorCreatingJahresabschlussExistsHeader, System.Windows.MessageBoxButton.OK, SynMessageBoxIcons.Error);
                        return jahresabschluss;
                    }
                }

                // The NotNull text columns the constructor leaves null are set empty before the save.
                jahresabschluss = new Jahresabschluss
                {
                    Id = Guid.NewGuid(), EntityState = EntityState.New, GroessenKlasse = string.Empty, GroessenKlasseGeprueftNach = string.Empty,
                    LockComment = string.Empty, LockedBy = string.Empty, FreezedBy = string.Empty, FreezedPassword = string.Empty
                };
                jahresabschluss.Stichtag = selectedDate;

                if (linkPreviousJahresabschluss)
                {
                    jahresabschluss.PreviousJahresabschlussId = Settings.Default.PreviousJahresabschluss.Id;
                }

                if (db.SaveNewJahresabschluss(mandant, jahresabschluss))
                {
                    if (!quiet)
                    {
                        SynMessageBoxResult messageBoxResult = SynMessageBox.Show(Resources.JahresabschlussSavingSucceededText, Resources.JahresabschlussSavingSucceededHeader);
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
                        if (mandant.EntityState == EntityState.Detached)
                        {
                            mandant.Id = Guid.NewGuid();
                            mandant.EntityState = EntityState.New;
                        }
                        jahresabschluss.MandantId = mandant.Id;
                        if (mandant.Jahresabschluesse == null)
                            mandant.Jahresabschluesse = new System.Collections.Generic.List<Jahresabschluss>();
                        mandant.Jahresabschluesse.Add(jahresabschluss);
                        db.Save(mandant);
                        db.Save(jahresabschluss);
                        if (linkPreviousJahresabschluss)
                        {
                            // The previous statement is taken from application settings and must
                            // be set whenever linking is requested; the new statement points back
                            // to it (PreviousJahresabschlussId, set above).
                            db.Save(Settings.Default.PreviousJahresabschluss);
                        }
                        // Other view models receive the new statement through the MVVM Light
                        // messenger.
                        Messenger.Default.Send(new Jahresabschluss[] { jahresabschluss });
                    }
                    finally
                    {
                        // Commit runs in finally, so changes saved before an exception are still
                        // committed.
                        db.CommitTransaction();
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
            newMandant.MandantName = mandantName;
            newMandant.JahresabschlussClass = Settings.Default.JahresabschlussTypeClass;
            Mandant mandant = newMandant;

            return CreateJahresabschluss(mandant, selectedDate, quiet, linkPreviousJahresabschluss);
        }

        /// <summary>
        /// Reports whether the new statement is stored already; one that is not is saved with its
        /// client in the transaction of CreateJahresabschluss, which returns it to the windows.
        /// </summary>
        private static bool SaveNewJahresabschluss(this WpSoftDatabase db, Mandant mandant, Jahresabschluss jahresabschluss)
        {
            return db.Jahresabschlusses.Find(jahresabschluss.Id) != null;
        }

    }
}
