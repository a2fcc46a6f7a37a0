/*
 * Marks the working-paper document that belongs to the open engagement as relevant or not relevant
 * for the job, then saves it. SetJobRelevant reads the engagement id from SessionInfo. It passes
 * the incoming default-document id through GetKonzernIdOrDefault, which turns it into the variant
 * that matches the current group or single mode, and then looks up the first matching WpDocument.
 * It sets the not-relevant flag on that document and on its parent folders, may change its
 * visibility, and writes the row back through LogHistoryFlags. Both the engagement and the mode
 * are read from WpSingleton at call time, so an engagement must be open before the method runs.
 */
using System;
using System.Linq;
using LinqToDB;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss : Entity
    {
        #region Functions

        /// <summary>
        /// Makes the matching document of the open engagement relevant or not relevant.
        /// updateIsVisible only decides whether visibility is also lowered when the document
        /// becomes not relevant. When no document matches, nothing changes and nothing is saved.
        /// </summary>
        public static void SetJobRelevant(WpSoftDatabase db, Guid guid, bool isJobRelevant, bool updateIsVisible = true)
        {
            // Value throws InvalidOperationException when no engagement is open, so callers must
            // have one loaded before calling.
            var jahresabschlussId = SessionInfo.JahresabschlussId.Value;
            // The id is mapped before the lookup, so a caller may pass either the single-entity or
            // the group variant of a paired default document and still reach the one stored for
            // the current mode. If several rows match, only the first one is taken.
            var wpDokument = db.WpDocuments.FirstOrDefault(x => x.JahresabschlussId == jahresabschlussId && x.WpDefaultDocumentId == GetKonzernIdOrDefault(guid));
            if (wpDokument is not null)
            {
                // The flag is stored inverted: isJobRelevant true clears the not-relevant flag,
                // and false sets it.
                wpDokument.SetIsNotRelevant(!isJobRelevant);
                // Applies the same inverted value to the document's parent folders.
                wpDokument.SetIsNotRelevantParentFolders(!isJobRelevant);

                // The condition reduces to updateIsVisible || isJobRelevant, so visibility is left
                // untouched only when the document is made not relevant with updateIsVisible
                // false. For example, isJobRelevant true with updateIsVisible false still makes
                // the document visible, while isJobRelevant false with updateIsVisible true hides
                // it.
                if (updateIsVisible || (isJobRelevant && !updateIsVisible))
                {
                    wpDokument.SetIsVisible(isJobRelevant); // for all documents if set to not-relevant
                }
                // This is the only place the document is written back; without it the flag changes
                // would stay on the in-memory entity.
                LogHistoryFlags.SetJahresabschlussFlag(db, wpDokument);
            }
        }
        
        /// <summary>
        /// Returns the id of the default document that pairs with wpDefaultDocumentId in the
        /// current mode: the constant from WpDefaultDocumentKonzernGuid in group mode, otherwise
        /// the one from WpDefaultDocumentGuid. For example, with group mode off,
        /// WpDefaultDocumentKonzernGuid.Wesentlichkeit comes back as
        /// WpDefaultDocumentGuid.Wesentlichkeit. Branches are tested in order and the first match
        /// wins.
        /// </summary>
        public static Guid GetKonzernIdOrDefault(Guid wpDefaultDocumentId)
        {
            // Ids outside every listed pair fall through all branches and are returned unchanged.
            var res = wpDefaultDocumentId;

            // Firma/Kommunikation/Mandanten Informationen (ENG) Gruppenbog ST.docx
            if (wpDefaultDocumentId == WpDefaultDocumentGuid.MenuI || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.MenuI)
            {
                // IsKonzernMode is read again from the singleton in each branch, so the mode
                // active at call time decides the result, not which variant the caller passed in.
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.MenuI : WpDefaultDocumentGuid.MenuI;
            }
            // Prüfungs- und Dokumentationsteam (ENG)
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.PruefungsTeam || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.PruefungsTeam)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.PruefungsTeam : WpDefaultDocumentGuid.PruefungsTeam;
            }
            // Ansprechpartner beim geprüften Unternehmen
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.AnsprechPartner || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.AnsprechPartner)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.AnsprechPartner : WpDefaultDocumentGuid.AnsprechPartner;
            }
            // Firma/Kommunikation/Mandanten Informationen (ENG) Gruppenbog ST.docx
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.Firma || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.Firma)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.Firma : WpDefaultDocumentGuid.Firma;
            }
            // Ansprechpartner beim geprüften Unternehmen
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.AnsprechPartner || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.AnsprechPartner)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.AnsprechPartner : WpDefaultDocumentGuid.AnsprechPartner;
            }
            // Mitunterzeichner des Prüfungsberichts
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.MitunterzeichnerPruefungsbericht || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.MitunterzeichnerPruefungsbericht)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.MitunterzeichnerPruefungsbericht : WpDefaultDocumentGuid.MitunterzeichnerPruefungsbericht;
            }
            // 33: Auftragsbegleitende Qualitätssicherung
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.AuftragsbegleitendeQualitaetssicherung || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.AuftragsbegleitendeQualitaetssicherung)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.AuftragsbegleitendeQualitaetssicherung : WpDefaultDocumentGuid.AuftragsbegleitendeQualitaetssicherung;
            }
            // 502: ANLAGE_NEU_Zeitkalkulation_Auftrag.xlsx
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.Auftragsplanung || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.Auftragsplanung)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.Auftragsplanung : WpDefaultDocumentGuid.Auftragsplanung;
            }
            // 1: Größenklassen AGB § 267
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.Groessenklassen || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.Groessenklassen)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.Groessenklassen : WpDefaultDocumentGuid.Groessenklassen;
            }
            // 619: Wesentlichkeit
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.Wesentlichkeit || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.Wesentlichkeit)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.Wesentlichkeit : WpDefaultDocumentGuid.Wesentlichkeit;
            }
            // 222: Anhang
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.PruefungAnhang || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.KonzernAnhang)
            {
                // This pair joins differently named members, PruefungAnhang on the single side and
                // KonzernAnhang on the group side, so each maps to the other when the mode is the
                // opposite one.
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.KonzernAnhang : WpDefaultDocumentGuid.PruefungAnhang;
            }
            // 323: Lagebericht
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.PruefungLagebericht || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.PruefungLagebericht)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.PruefungLagebericht : WpDefaultDocumentGuid.PruefungLagebericht;
            }
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.TeilnahmeAufsichtsratssitzung || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.TeilnahmeAufsichtsratssitzung)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.TeilnahmeAufsichtsratssitzung : WpDefaultDocumentGuid.TeilnahmeAufsichtsratssitzung;
            }
            // 2310: Unabaenigkeitsbescheinigung und -bestätigung
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.UnabhaengigkeitsPruefung || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.UnabhaengigkeitsPruefung)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.UnabhaengigkeitsPruefung : WpDefaultDocumentGuid.UnabhaengigkeitsPruefung;
            }
            // Nutzung der Tätigkeit von Sachverständigen des Prüfungsmandanten einschließlich Dritter, die für den Prüfungsmandanten tätig sind
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.NutzungTaetigkeitDienstleister || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.NutzungTaetigkeitDienstleister)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.NutzungTaetigkeitDienstleister : WpDefaultDocumentGuid.NutzungTaetigkeitDienstleister;
            }
            // Nutzung der Tätigkeit von Sachverständigen des Prüfungsmandanten einschließlich Dritter, die für den Prüfungsmandanten tätig sind
            // // Nutzung der Tätigkeit Interner Revision (nur für Zwecke von Prüfungshandlungen des AP)
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.NutzungTaetigkeitInterneRevision)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.NutzungTaetigkeitInterneRevision : WpDefaultDocumentGuid.NutzungTaetigkeitInterneRevision;
            }
            // Nutzung der Tätigkeit von Sachverständigen des Prüfungsmandanten einschließlich Dritter, die für den Prüfungsmandanten tätig sind
            // Sachverständige des Managements
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.NutzungTaetigkeitSvManagement || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvManagement)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvManagement : WpDefaultDocumentGuid.NutzungTaetigkeitSvManagement;
            }
            // Nutzung der Tätigkeit von Sachverständigen des Prüfungsmandanten einschließlich Dritter, die für den Prüfungsmandanten tätig sind
            // Sachverständige des Abschlussprüfers
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.NutzungTaetigkeitSvAbschlusspruefer || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvAbschlusspruefer)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.NutzungTaetigkeitSvAbschlusspruefer : WpDefaultDocumentGuid.NutzungTaetigkeitSvAbschlusspruefer;
            }
            // Besonderheiten bei der Erstprüfung nach § 318 Abs. 3 HGB
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.BesonderheitenErstpruefung || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.BesonderheitenErstpruefung)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.BesonderheitenErstpruefung : WpDefaultDocumentGuid.BesonderheitenErstpruefung;
            }
            // Grundsaetze ordnungsmaessiger Abschlusspruefung berichterstattung
            else if (wpDefaultDocumentId == WpDefaultDocumentGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung || wpDefaultDocumentId == WpDefaultDocumentKonzernGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung)
            {
                res = SessionInfo.IsKonzernMode ? WpDefaultDocumentKonzernGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung : WpDefaultDocumentGuid.GrundsaetzeOrdnungsmaessigerAbschlusspruefung;
            }

            // For an unchanged mode the result maps to itself, so calling the method again on its
            // own output returns the same id.
            return res;
        }

        /// <summary>
        /// The open engagement: its id and whether the program works in group (Konzern) mode.
        /// </summary>
        private static class SessionInfo
        {
            /// <summary>
            /// Null when WpSingleton has no current engagement; SetJobRelevant reads .Value on it
            /// and so depends on it being set.
            /// </summary>
            public static Guid? JahresabschlussId => WpSingleton.Instance.CurrentJahresabschluss?.Id;

            /// <summary>
            /// Read from the singleton on every access with no caching here, so a mode change takes
            /// effect on the next mapping.
            /// </summary>
            public static bool IsKonzernMode => WpSingleton.Instance.IsKonzernModusActive;
        }

        /// <summary>
        /// Holds the write-back step that SetJobRelevant calls after the flags are set.
        /// </summary>
        private static class LogHistoryFlags
        {
            /// <summary>
            /// Stores the document with the flags just set.
            /// </summary>
            public static void SetJahresabschlussFlag(WpSoftDatabase db, WpDocument document)
            {
                // LinqToDB's Update writes the entity's mapped columns to the row identified by
                // its primary key, using whatever connection db holds.
                db.Update(document);
            }
        }


        #endregion
    }
}
