/*
 * Maps a client row of the dbo table named after the class onto an entity for LINQ to DB, linked
 * one-to-many to its Jahresabschluss rows through MandantId. The legal form is stored as five
 * nullable yes/no flags plus a free-text name for the other case. The helper members read these
 * flags in a fixed order, and the first true flag decides the result. The constructor subscribes a
 * handler that moves a tracked, already loaded entity to Modified whenever PropertyChanged fires.
 * IsDeleted is backed by a constant-false expression so that query filters on it can be
 * translated.
 */
#nullable enable
using LinqToDB;
using LinqToDB.Mapping;
using System;
using System.Collections.Generic;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo")]
    public partial class Mandant : Entity
    {
        #region Projection class

        #endregion

        #region Construction

        /// <summary/>
        public Mandant()
        {
            // The columns are plain properties (their setters raise PropertyChanged), so an edit of a loaded client
            // marks it Modified here, as SetProperty does in the other entities; otherwise Save skipped the edit.
            PropertyChanged += (sender, e) => { if (IsTrackingEnabled && EntityState != EntityState.New) EntityState = EntityState.Modified; };
        }

        #endregion

        #region Properties

        /// <summary/>
        [PrimaryKey, NotNull]
        [Column(Name = "MandantId")]
        public override Guid Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        /// <summary/>
        [Nullable, Column]
        public string ApVerweis { get; set; }

        /// <summary/>
        [Nullable, Column]
        public DateTime? BearbeitetAm { get; set; }

        /// <summary/>
        [Nullable, Column]
        public Guid? BearbeitetVonId { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string BearbeitetVonText { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string Branche { get; set; }

        /// <summary/>
        [Nullable, Column]
        public bool? FertigBearbeitet { get; set; }

        /// <summary/>
        [Nullable, Column]
        public bool? IstDatenuebernahme { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string MandantName { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string Ort { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string Plz { get; set; }

        /// <summary/>
        [Nullable, Column]
        public bool? RechtsformAg { get; set; }

        /// <summary/>
        [Nullable, Column]
        public bool? RechtsformGmbH { get; set; }

        /// <summary/>
        [Nullable, Column]
        public bool? RechtsformGmbhCoKg { get; set; }

        /// <summary/>
        [Nullable, Column]
        public Guid? RechtsformId { get; set; }

        /// <summary/>
        [Nullable, Column]
        public bool? RechtsformSonstige { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string RechtsformSonstigeName { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string Strasse { get; set; }

        /// <summary/>
        [Nullable, Column]
        public decimal? Version { get; set; }

        /// <summary/>
        [Nullable, Column]
        public bool? RechtsformKmoAg { get; set; }

        /// <summary/>
        [Nullable, Column]
        public string MandantNo { get; set; }

        /// <summary/>
        [NotNull, Column]
        public bool IsKonzern { get; set; }

        /// <summary>The year-end class a new client is created with (not stored).</summary>
        [NotColumn] public string JahresabschlussClass { get; set; }

        /// <summary>
        /// The Mandant table has no deletion flag, so no client counts as deleted; queries may use it.
        /// </summary>
        [ExpressionMethod(nameof(IsDeletedExpression))]
        public bool IsDeleted => false;

        /// <summary>
        /// LINQ to DB puts this expression in place of IsDeleted wherever the property appears in a
        /// query, so a filter such as !m.IsDeleted becomes a constant predicate instead of an
        /// untranslatable member; it must keep returning the same value as the property.
        /// </summary>
        private static System.Linq.Expressions.Expression<Func<Mandant, bool>> IsDeletedExpression()
        {
            return m => false;
        }

        public Guid OriginalMandantId { get; set; }
        /// <summary>
        /// True only when each of the five legal-form flags has been answered, true or false. Which
        /// flags are true is not compared here, only whether they are null.
        /// </summary>
        public bool IsRechtsformDefined
        {
            get
            {
                // Any null flag means the form was never fully filled in, e.g. RechtsformKmoAg
                // null with the other four false gives false.
                if (!RechtsformAg.HasValue || !RechtsformGmbH.HasValue || !RechtsformGmbhCoKg.HasValue || !RechtsformKmoAg.HasValue || !RechtsformSonstige.HasValue)
                    return false;
                // A Sonstige answer also needs a non-empty name, because that name is the label
                // GetRechtsformAsString returns for it.
                if ((bool)RechtsformSonstige && string.IsNullOrEmpty(RechtsformSonstigeName))
                    return false;
                return true;
            }
        }

        /// <summary/>
        [Association(ThisKey = nameof(Id), OtherKey = nameof(Jahresabschluss.MandantId))]
        public List<Jahresabschluss> Jahresabschluesse { get; set; }
        #endregion
        /// <summary>
        /// Returns the label of the first true flag in the order AG, GmbH, GmbH &amp; Co.KG, KmoAG,
        /// Sonstige. For Sonstige it returns the free-text name, which may be null or empty. If no
        /// flag is true, including when all are null, the result is "?".
        /// </summary>
        public string GetRechtsformAsString()
        {
            string returnValue = "?";
            if (RechtsformAg == true && RechtsformAg == true)
                returnValue = "AG";
            else if (RechtsformGmbH == true && RechtsformGmbH == true)
                returnValue = "GmbH";
            else if (RechtsformGmbhCoKg == true && RechtsformGmbhCoKg == true)
                returnValue = "GmbH & Co.KG";
            else if (RechtsformKmoAg == true)
                returnValue = "KmoAG";
            else if (RechtsformSonstige == true && RechtsformSonstige == true)
                returnValue = RechtsformSonstigeName;
            return returnValue;
        }
        /// <summary>
        /// Numeric code of the first true flag, tested in the order AG=1, GmbH=2, GmbH &amp;
        /// Co.KG=3, Sonstige=4, KmoAG=5, and 0 when no flag is true.
        /// </summary>
        public int GetRechtsform()
        {
            int returnValue = 0;
            if (RechtsformAg == true && RechtsformAg==true)
                returnValue = 1;
            else if (RechtsformGmbH == true && RechtsformGmbH==true)
                returnValue = 2;
            else if (RechtsformGmbhCoKg == true && RechtsformGmbhCoKg==true)
                returnValue = 3;
            else if (RechtsformSonstige == true && RechtsformSonstige==true)
                returnValue = 4;
            else if (RechtsformKmoAg == true && RechtsformKmoAg==true)
                returnValue = 5;
            return returnValue;
        }
        /// <summary>
        /// Appends the legal-form label unless the name already contains it. With AG set, "Muster
        /// AG" stays as it is and "Muster" becomes "Muster AG". With no flag true the label is "?",
        /// so "Muster" becomes "Muster ?". A Sonstige entry with an empty name leaves the name
        /// unchanged.
        /// </summary>
        public string GetMandantNameWithRechtsform()
        {
            var rechtsformName = GetRechtsformAsString();
            // Contains is case-sensitive; a null MandantName is returned as it is.
            if (!string.IsNullOrEmpty(rechtsformName) && MandantName != null && !MandantName.Contains(rechtsformName))
            {
                return string.Concat(MandantName, " ", rechtsformName);
            }
            return MandantName;
        }
        /// <summary>
        /// True if either the AG or the KmoAG flag is true; a null flag counts as false.
        /// </summary>
        public bool IsAgOrKmoAg
        {
            get { var res = RechtsformAg; if (res.GetValueOrDefault()) return true; res = RechtsformKmoAg; return res.GetValueOrDefault(); }
        }
    }
}
