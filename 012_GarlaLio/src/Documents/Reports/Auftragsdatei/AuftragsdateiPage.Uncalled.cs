using Holders;
using LinqToDB;
using MinoTia;
using System;
using System.Linq;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.Reports.Auftragsdatei
{
    // Nothing calls these members: Create_Auftrag_GroupBox/Create_Summe_GroupBox need UIHelper.CreateGroupBox
    // and a summary with Gesellschaft, ZusammengesetzterName, WPJahr, TeamLeiter, Auftragsnummer, StatusType,
    // AuftragsType, Honorar, Stunden, Fortschritt, AktivModusChange; Is_Jahresabschluss_From_Bestaetigung needs
    // Jahresabschluss.WPJahr and WpDocument.IsFromBestätigung, which exist nowhere (kept out of the build).
    public partial class AuftragsdateiPage
    {
        private SynGroupBox Create_Auftrag_GroupBox(MandantSummaryViewModel auftrag)
        {
            SynGroupBox result = null;
            if (auftrag != null)
            {
                result = UIHelper.CreateGroupBox(this, "AuftragGroupBoxTemplate");
                UIHelper.SetChildValue(result, "Gesellschaft", auftrag.Gesellschaft);
                UIHelper.SetChildValue(result, "ZusammengesetzterName", auftrag.ZusammengesetzterName);
                UIHelper.SetChildValue(result, "WPJahr", auftrag.WPJahr);
                UIHelper.SetChildValue(result, "TeamLeiter", auftrag.TeamLeiter);
                UIHelper.SetChildValue(result, "Stichtag", this.GetFormatedValue(auftrag.Stichtag));
                UIHelper.SetChildValue(result, "Auftragsnummer", auftrag.Auftragsnummer);
                UIHelper.SetChildValue(result, "StatusType", auftrag.StatusType);
                UIHelper.SetChildValue(result, "AuftragsType", auftrag.AuftragsType);
                UIHelper.SetChildValue(result, "Honorar", this.GetFormatedValue(auftrag.Honorar));
                UIHelper.SetChildValue(result, "Stunden", auftrag.Stunden);
                UIHelper.SetChildValue(result, "Fortschritt", auftrag.Fortschritt);
                System.Collections.Generic.IEnumerable<SynRadioCheckBox> radioChecks = UIHelper.FindLogicalChildren<SynRadioCheckBox>(result);
                SynRadioCheckBox radioCheck = radioChecks.FirstOrDefault(y => y.Name == "AuftragsType");
                if (radioCheck != null)
                {
                    // The mode-change value travels in the radio box Tag as a string.
                    radioCheck.Tag = auftrag.AktivModusChange.ToString();
                }
            }
            return result;
        }

        private SynGroupBox Create_Summe_GroupBox(decimal honorar, double stunden)
        {
            SynGroupBox result = null;
            result = UIHelper.CreateGroupBox(this, "SummeGroupBoxTemplate");
            UIHelper.SetChildValue(result, "Honorar", this.GetFormatedValue(honorar));
            UIHelper.SetChildValue(result, "Stunden", stunden);
            return result;
        }
        /// <summary>
        /// For a group client, this is true only for the year "Bestätigungsvermerke" and only when
        /// its basic-settings document is flagged as coming from a confirmation. If no such
        /// document exists, the result is false. For a single client, the years "Aufträge" and
        /// "Mehr Jahre" count as true. The comparison ignores case.
        /// </summary>
        private static bool Is_Jahresabschluss_From_Bestaetigung(WpSoftDatabase localWpSoft, Jahresabschluss intern_Jahresabschluss)
        {
            if (intern_Jahresabschluss.Mandant.IsKonzern)
            {
                if (string.Compare(intern_Jahresabschluss.WPJahr, "Bestätigungsvermerke", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    IQueryable<WpDocument> qDocument = localWpSoft.WpDocuments;
                    WpDocument wpDocument = qDocument.FirstOrDefault(y => y.WpDefaultDocumentId == WpDefaultDocumentKonzernGuid.GrundlegendeFestlegungen && y.JahresabschlussId == intern_Jahresabschluss.Id);
                    return wpDocument?.IsFromBestätigung == true;
                }
            }
            if (!intern_Jahresabschluss.Mandant.IsKonzern)
            {
                if (string.Compare(intern_Jahresabschluss.WPJahr, "Aufträge", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    return true;
                }
                return string.Compare(intern_Jahresabschluss.WPJahr, "Mehr Jahre", StringComparison.InvariantCultureIgnoreCase) == 0;
            }
            return false;
        }
    }
}
