using System;
using System.Collections.Generic;
using GarlaLio.Models.Entities;
using GarlaLio.DataTransfer.Structures;

namespace GarlaLio.DataTransfer
{
    /// <summary>
    /// Enthält die Informationen, die zum Übertragen eines JAP benötigt werden.
    /// </summary>
    public class DbTransferInfo
    {
        /// <summary>
        /// Gibt an, was neben dem Kontenrahmen und den Rahmendateien aus der Quelle übernommen werden soll.
        /// </summary>
        public enum TransferMode
        {
            /// <summary>
            /// Undefined is the first member and so the default value of a TransferMode field or
            /// variable that was never assigned.
            /// </summary>
            Undefined,

            /// <summary>
            /// Übernimmt beim Zielauftrag die Daten des Management Letters.
            /// </summary>
            Zm,

            /// <summary>
            /// Übernimmt beim gesamten Zielauftrag Daten aus dem Header.
            /// </summary>
            Full
        }

        /// <summary>
        /// Initialisiert eine Instanz der Klasse
        /// </summary>
        /// <param name="sourceDbType">Typ der Quelldatenbank</param>
        /// <param name="sourceJAP">Quell-JAP</param>
        /// <param name="allSourceDocs">Alle Dokumente des Quell-JAPs, die auch Bilddokumente mit einbeziehen</param>
        /// <param name="sourceDocs">Alle übertragbaren Dokumente des Quell-JAPs, der Bilddokumente ausschließt und Rechnungen sowie KTKR-Dokumente nur jeweils einmal berücksichtigt, dabei eine Rechnungsdatei aber ersetzt, falls das KTKR als Bestätigung hinterlegt ist.</param>
        /// <param name="targetJAP">Ziel-JAP</param>
        /// <param name="allWpDocs">Alle Dokumente des Ziel-JAP.</param>
        /// <param name="mode">Art des Datentransfers.</param>
        /// <param name="ignoreAttachments">Gibt an, ob Attachments beim Übertragen ignoriert werden sollen</param>
        /// <param name="ignoreNotes">Gibt an, ob Notes beim Übertragen ignoriert werden sollen</param>
        public DbTransferInfo(
            WpSoftDbType sourceDbType,
            Jahresabschluss sourceJAP,
            List<LegacyDocumentInfo> allSourceDocs,
            List<LegacyDocumentInfo> sourceDocs,
            Jahresabschluss targetJAP,
            List<WpDocument> allWpDocs,
            TransferMode mode,
            bool ignoreAttachments,
            bool ignoreNotes)
        {
            this.SourceDbType = sourceDbType;
            this.SourceJAP = sourceJAP;
            // SourceDocs and SourceAllDocs keep the caller's list references, so later changes to
            // those lists by the caller are visible through this object.
            this.SourceDocs = sourceDocs;
            this.SourceAllDocs = allSourceDocs;
            this.TargetJAP = targetJAP;
            this.WpDocs = allWpDocs;
            this.Mode = mode;
            // HasHideAccounts is true only when the global setting "PrognoseErfolgt" is
            // exactly "1"; a missing setting falls back to "0" and so yields false. It is read
            // once here, so later changes to the property are not seen.
            this.HasHideAccounts = string.Equals("1", GarlaLio.WpSettings.WpSettingsManager.Instance.GetGlobalSetting("PrognoseErfolgt", "0").Value);
            // Only compact-licence engagements of type CA get the firm reference filled in; all
            // other targets keep IdKanzlei as passed, even when it is empty.
            if (this.TargetJAP.LizenzName == Jahresabschluss.JAP_LIZENZNAME_ZWP_COMPACT && this.TargetJAP.JahresabschlussTyp == JahresabschlussTypen.CA)
            {
                // An IdKanzlei that is already set is never overwritten, so this step only fills a
                // gap. Note that it changes the passed target engagement object itself, not a copy
                // held by this class.
                if (this.TargetJAP.IdKanzlei == Guid.Empty)
                {
                    this.TargetJAP.IdKanzlei = this.TargetJAP.KanzleiGuid;
                }
            }
            // The two ignore flags are private-set and are fixed for the lifetime of the instance,
            // unlike Mode and HasHideAccounts, which stay writable.
            this.IgnoreAttachments = ignoreAttachments;
            this.IgnoreNotes = ignoreNotes;
        }

        /// <summary>
        /// Gibt an, ob die Datenbankversion der SourceDb im Vergleich zu <paramref name="compareWith"/> kleiner oder gleich ist.
        /// </summary>
        /// <param name="compareWith">Datenbankversion der <see cref="SourceDbType"/>, die mit dieser verglichen wird.</param>
        /// <returns>True, falls <see cref="SourceDbType"/> kleiner gleich der übergebenen Version war, sonst False.</returns>
        public bool SourceDbLessOrEqual(WpSoftDbType compareWith)
        {
            // Both version checks go through CompareTo on the source database type, so they follow
            // that type's ordering; when the versions are equal, both SourceDbLessOrEqual and
            // SourceDbGreaterOrEqual return true.
            int vgl = this.SourceDbType.CompareTo(compareWith);
            return vgl <= 0;
        }

        /// <summary>
        /// Gibt an, ob die Datenbankversion der SourceDb im Vergleich zu <paramref name="compareWith"/> größer oder gleich ist.
        /// </summary>
        /// <param name="compareWith">Datenbankversion der <see cref="SourceDbType"/>, die mit dieser verglichen wird.</param>
        /// <returns>True, falls <see cref="SourceDbType"/> größer gleich der übergebenen Version war, sonst False.</returns>
        public bool SourceDbGreaterOrEqual(WpSoftDbType compareWith)
        {
            int vgl = this.SourceDbType.CompareTo(compareWith);
            return vgl >= 0;
        }

        /// <summary>
        /// Gibt an, ob die Quelldatenbank die Datenbank der angegebenen Art ist (ihr Name ist der Name der Art).
        /// </summary>
        public bool IsDbInUse(GarlaLio.GarlaLioDbType dbType) => string.Equals(this.SourceDbName, dbType.ToString());

        /// <summary>
        /// Typ der Quelldatenbank.
        /// </summary>
        public WpSoftDbType SourceDbType { get; private set; }

        /// <summary>
        /// Name der Quelldatenbank.
        /// </summary>
        public string SourceDbName => this.SourceDbType.ToString();

        /// <summary>
        /// Jahresabschluss der Quelldatenbank.
        /// </summary>
        public Jahresabschluss SourceJAP { get; private set; }

        /// <summary>
        /// Alle zu übertragenden Dokumente der Quelldatenbank.
        /// </summary>
        public List<LegacyDocumentInfo> SourceAllDocs { get; private set; }

        /// <summary>
        /// Alle zu übertragenden Dokumente der Quelldatenbank, ohne eventuell doppelt vorhandene Bilder.
        /// </summary>
        public List<LegacyDocumentInfo> SourceDocs { get; private set; }

        /// <summary>
        /// Übertragungsmodus.
        /// </summary>
        public TransferMode Mode { get; set; }

        /// <summary>
        /// Gibt an, ob die Quelldatenbank versteckte Konten von Managementletter hat, aber nicht im Header.
        /// </summary>
        public bool HasHideAccounts { get; set; }

        /// <summary>
        /// Gibt an, ob die Daten aus den Attachments ignoriert werden sollen, da die Entitäten dort nicht gebraucht werden.
        /// </summary>
        public bool IgnoreAttachments { get; private set; }

        /// <summary>
        /// Gibt an, ob die Daten aus den Notes ignoriert werden sollen, da die Entitäten dort nicht gebraucht werden.
        /// </summary>
        public bool IgnoreNotes { get; private set; }

        /// <summary>
        /// Zieljahresabschluss.
        /// </summary>
        public Jahresabschluss TargetJAP { get; private set; }

        /// <summary>
        /// Dokumente zu zielJAP.
        /// </summary>
        public List<WpDocument> WpDocs { get; private set; }

        /// <summary>
        /// CurrentTarget is null until a caller assigns it; reading CurrentWpDocument before that
        /// throws a NullReferenceException.
        /// </summary>
        internal LegacyDocumentInfo CurrentTarget { get; set; }

        /// <summary>
        /// This is evaluated on every access, so it always follows the current value of
        /// CurrentTarget.
        /// </summary>
        internal WpDocument CurrentWpDocument => this.CurrentTarget.TargetWpDoc;
    }
}
