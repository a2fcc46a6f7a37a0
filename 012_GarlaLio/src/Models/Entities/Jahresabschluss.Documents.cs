/*
 * Loads a Jahresabschluss's WpDocument rows and their WpDefaultDocument templates from the
 * database, and reads the co-signer out of the audit team. The two static lookups open no
 * connection of their own and query through the WpSoftDatabase the caller passes in. The
 * WpDocuments property opens its own connection on first read and keeps the result in
 * documentCache until a new list is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB;
using LinqToDB.Mapping;
using Microsoft.SqlServer.Management.Smo;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss: Entity
    {
        /// <summary>
        /// Filters by the singleton's current Jahresabschluss, not by any instance, and returns
        /// null when no document matches.
        /// </summary>
        public static WpDocument GetKonzernDocumentOrDefault(WpSoftDatabase db, Guid wpDefaultDocumentId)
        {
            var result = db.GetTable<WpDocument>().FirstOrDefault(iter =>
                (iter.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id)
                && (iter.WpDefaultDocumentId == wpDefaultDocumentId));
            return result;
        }

        /// <summary>
        /// Looks up the template by its own Id and returns null when it is not found.
        /// </summary>
        public static WpDefaultDocument GetKonzernDefaultDocumentOrDefault(WpSoftDatabase db, Guid wpDefaultDocumentId)
        {
            var result = db.GetTable<WpDefaultDocument>().FirstOrDefault(iter => (iter.Id == wpDefaultDocumentId));
            return result;
        }

        public List<WpDocument> WpDocuments
        {
            get
            {
                // An empty result is still a list, so it is cached and the query does not run
                // again.
                if (this.documentCache == null)
                {
                    // The connection is disposed right after loading, so the cached entities must
                    // not need it later.
                    using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    {
                        this.documentCache =
                            db.GetTable<WpDocument>()
                                .LoadWith(iter => iter.WpDefaultDocument)
                                .Where(iter => iter.JahresabschlussId == this.Id)
                                .ToList();
                    }
                }

                return this.documentCache;
            }
            // Assigning null makes the next read query the database again.
            set => this.documentCache = value;
        }

        public void Reset()
        {
        }

        /// <summary>
        /// Kennzeichnet, ob im aktuellen Jahresabschluss ein Mitunterzeichner verwendet wird.
        /// </summary>
        public bool IsMitunterzeichnerUsed
        {
            get
            {
                // A null team list counts as having no co-signer.
                if (PruefungsTeamMitglieder != null)
                {
                    return PruefungsTeamMitglieder.Any(p => p.IsMitunterzeichner);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gibt Mitunterzeichner, falls vorhanden, zurueck, sonst null.
        /// </summary>
        public PruefungsTeamMitglied Mitunterzeichner
        {
            get
            {
                var teamMember = PruefungsTeamMitglieder;
                // If several members are flagged, the first in list order is returned.
                return (teamMember == null) ? null : teamMember.FirstOrDefault(p => p.IsMitunterzeichner);
            }
        }
    }
}
