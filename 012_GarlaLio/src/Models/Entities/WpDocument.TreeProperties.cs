/*
 * Adds tree-related properties to a document entity. Values such as Number and IsSystemSum are
 * derived from the linked template (WpDefaultDocument) and from fixed template ids. Preset
 * lookups, the parent document and the attachments are read through their own short-lived
 * WpSoftDatabase connections, built from the singleton's connection string. The parent and the
 * attachments are loaded lazily and kept in instance fields, so later reads reuse them.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LinqToDB;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;

namespace GarlaLio.Models.Entities
{

    /// <summary>
    /// Baumstruktur
    /// </summary>
    public partial class WpDocument : Entity, IWpTreeItem
    {
        /// <summary>
        /// Finds the audit strategy item first by a direct link to this document's id. If there is
        /// none, it falls back to an item of the same annual audit that is linked to the same
        /// template. Returns null when neither query matches, and uses the caller's connection.
        /// </summary>
        public static AuditStrategyItem AuditStrategyItem(WpSoftDatabase db, WpDocument wpDocument)
        {
            var result =
                db.AuditStrategyItems.FirstOrDefault(x => x.WpDocumentId == wpDocument.Id);
            if (result == null)
            {
                result =
                    db.AuditStrategyItems.FirstOrDefault(x =>
                        x.JahresabschlussId == wpDocument.JahresabschlussId &&
                        x.WpDefaultDocumentId == wpDocument.WpDefaultDocumentId);
            }

            return result;
        }

        /// <summary>
        /// Wert im aktuellen Jahr
        /// </summary>
        public double? CurrentYearValue
        {
            get
            {
                // Mirrors the in-memory CurrentMonetaryValue, so it stays null until the code that
                // computes sums sets it.
                return this.CurrentMonetaryValue;
            }
        }

        /// <summary>
        /// Nummer
        /// </summary>
        public int Number
        { 
            get
            {
                // Requires WpDefaultDocument to be loaded, because a null template throws here;
                // the number is the template's Position.
                return this.WpDefaultDocument.Position;
            }
        }

        /// <summary>
        ///  IsPresetDocument
        ///  <br/>True wenn WpDocument Preset-fähig
        /// </summary>
        public bool IsPresetDocument
        {
            get
            {
                return GarlaLio.Interface.Constants.WpPresetGuid.IsPresetDocument(this.Id);
            }
        }

        /// <summary>
        ///  IsGlobalDocument
        ///  <br/>True wenn WpDocument Global-fähig
        /// </summary>
        public bool IsGlobalDocument
        {
            get
            {
                return GarlaLio.Interface.Constants.WpPresetGuid.IsGlobalDocument(this.Id);
            }
        }

        /// <summary>
        ///  HasPresetDocument
        ///  <br/>True wenn für das WpDocument ein Preset-Dokument existiert
        /// </summary>
        public bool HasPresetDocument
        {
            get
            {
                // Each read runs a database query through PresetDocumentId, because nothing is
                // cached.
                return this.PresetDocumentId.HasValue;
            }
        }

        /// <summary>
        ///  PresetDocumentId
        ///  <br/>Id des zugehörigen Preset-Dokuments
        /// </summary>
        public Guid? PresetDocumentId
        {
            get
            {
                // Queries on every access; callers reading this repeatedly pay one round trip each
                // time.
                return GetPresetDocumentId(this.WpDefaultDocumentId);
            }
        }

        /// <summary>
        /// The document of the preset annual audit (WpPresetGuid.Jahresabschluss) made from the same
        /// template; null when it has none.
        /// </summary>
        private static Guid? GetPresetDocumentId(Guid? wpDefaultDocumentId)
        {
            // A document without a template can have no preset counterpart.
            if (!wpDefaultDocumentId.HasValue)
            {
                return null;
            }

            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                // FirstOrDefault without ordering, so if several preset documents share the
                // template, the database decides which id is returned.
                return db.WpDocuments
                    .Where(x => x.JahresabschlussId == GarlaLio.Interface.Constants.WpPresetGuid.Jahresabschluss && x.WpDefaultDocumentId == wpDefaultDocumentId)
                    .Select(x => (Guid?)x.Id)
                    .FirstOrDefault();
            }
        }

        /// <summary>
        /// Current year's value, set by whoever computes the document's sums; held in memory only.
        /// </summary>
        [LinqToDB.Mapping.NotColumn]
        public double? CurrentMonetaryValue { get; set; }

        /// <summary>
        /// IsSum
        /// </summary>
        public bool IsSum
        {
            get
            {
                // A document counts as a sum if it is flagged as a sum document or is recognised
                // as a system sum.
                return this.IsSumDocument || this.IsSystemSum;
            }
        }

        /// <summary>
        /// IsSystemSum
        /// </summary>
        public bool IsSystemSum
        {
            get
            {
                // Without a loaded template, none of the template-based checks can apply.
                if (this.WpDefaultDocument == null) return false;

                if (this.WpDefaultDocument.Id == GarlaLio.Interface.Constants.WpDefaultDocumentSumGuid.AktiverUnterschiedsbetrag)
                {
                    // The setting defaults to "False". A value that does not parse as a boolean,
                    // for example "yes", fails TryParse and falls through to the parent checks
                    // below, while "True" makes this template a sum.
                    if (bool.TryParse(GarlaLio.WpSettings.WpSettingsManager.Instance.GetSetting("PassivUndEigenkapitalDifferenzSummeAnzeigen", "False").Value, out var showDifferenceSum) && showDifferenceSum)
                    {
                        return true;
                    }
                }

                // Any document whose template sits directly under one of these five parent
                // templates is treated as a system sum.
                if (this.WpDefaultDocument.ParentDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentSumGuid.ErgebnisGewoehnlicheGeschaeftstaetigkeit ||
                    this.WpDefaultDocument.ParentDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentSumGuid.JahresueberschussFehlbetragGuV ||
                    this.WpDefaultDocument.ParentDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentSumGuid.JahresueberschussFehlbetragPassiv ||
                    this.WpDefaultDocument.ParentDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.GewinnVerlustvortrag ||
                    this.WpDefaultDocument.ParentDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.GewinnVerlustvortragAusVorjahr)
                {
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// HasSpecialTransfer
        /// </summary>
        public bool HasSpecialTransfer
        {
            get
            {
                // A null template id never matches, so false is returned directly.
                if (this.WpDefaultDocumentId.HasValue)
                {
                    return this.WpDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.MitunterzeichnerPruefungsbericht ||
                           this.WpDefaultDocumentId == GarlaLio.Interface.Constants.WpDefaultDocumentGuid.AuftragsbegleitendeQualitaetssicherung;
                }
                return false;
            }
        }

        /// <summary>
        /// Übergeordnete WpDocument-Instanz
        /// </summary>
        public WpDocument ParentWpDocument
        {
            get
            {
                // Loaded on the first read only. If no parent is found, the field stays null and
                // the query repeats on the next read.
                if (this.parentDocument == null)
                {
                    using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    {
                        // LoadWith fetches the parent's template in the same query, so properties
                        // such as Number and IsSystemSum work on the returned parent.
                        this.parentDocument = 
                            db.WpDocuments
                            .LoadWith(x => x.WpDefaultDocument)
                            .FirstOrDefault(x => x.Id == this.ParentWpDocumentId);
                    }
                }
                return this.parentDocument;
            }
            set
            {
                // Lets callers supply an already known parent and skip the query. Assigning null
                // forces a reload on the next read.
                this.parentDocument = value;
            }
        }
        
        /// <summary>
        /// Anhänge
        /// </summary>
        public ObservableCollection<Attachment> Attachments
        {
            get
            {
                // The first read loads the attachments sorted by Position, and later reads return
                // the same cached collection.
                if (this.attachmentCache == null)
                {
                    using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    {
                        // ToList runs the deferred query while the connection is still open,
                        // before the using block disposes it.
                        this.attachmentCache = (from x in db.Attachments
                                                where x.WpDocumentId == this.Id
                                                select x)
                            .OrderBy(x => x.Position)
                            .ToList()
                            .ToObservableCollection();
                    }
                }

                return this.attachmentCache;
            }
            set
            {
                // Replacing the collection bypasses the database, and assigning null makes the
                // next read load it again.
                this.attachmentCache = value;
            }
        }

    }


}
