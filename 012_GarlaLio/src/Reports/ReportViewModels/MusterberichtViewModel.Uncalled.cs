using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using GarlaLio.Constants;
using ReportGenerator.ReportModels;
using GarlaLio.Models;
using GarlaLio.DataAccess.DataModels;

namespace GarlaLio.Reports.ReportViewModels
{
    // Kept out of the build: nothing calls these members; they need WpSingleton.Pruefung, Jahresabschluss.IstKmu/Prüfzeitraum,
    // WpConstants, SettingsScope and WpDbAccess, which exist nowhere.
    public partial class MusterberichtViewModel
    {
        public Boolean HasAnhang
        {
            get
            {
                return WpSingleton.Instance.Pruefung.HasAnhang;
            }
        }

        private AuditReportType _auditReportType;

        public String KmuToken
        {
            get
            {
                // Returns null for non-SME statements, so the sentence is left out of the report.
                if (Jahresabschluss.IstKmu)
                    return "Bei den geprüften Abschlüssen handelt es sich um Abschlüsse gemäß § 96 Abs 1 Aktiengesetz 1965 idgF.";
                return null;
            }
        }

        public AuditReportType AuditReportType
        {
            get
            {
                // The enum's default value doubles as "not yet loaded": the setting is read lazily
                // on first access and cached, and a setting that is absent or fails to parse
                // leaves the default so the lookup repeats on each access.
                if (_auditReportType == default(AuditReportType))
                {
                    if (SettingsManager != null &&
                        SettingsManager.HasSetting(WpConstants.ExtendedPropertyAuditReport, SettingsScope.AnnualReport))
                    {
                        // TryParse's return value is ignored; on failure it writes the default to
                        // the field, which keeps the "not loaded" state rather than throwing.
                        Enum.TryParse(
                            SettingsManager.GetSetting(WpConstants.ExtendedPropertyAuditReport, SettingsScope.AnnualReport).Value,
                            out _auditReportType);
                    }
                }
                return _auditReportType;
            }
        }

        public String AuditReportTypeStatus
        {
            get
            {
                // The order decides the result when several flags are set: Standard wins over KMU,
                // KMU over HYB. If no flag matches, null is returned.
                if (this.AuditReportType.HasFlag(AuditReportType.Standard))
                {
                    return AuditReportType.Standard.ToString();
                }
                else if (this.AuditReportType.HasFlag(AuditReportType.KMU))
                {
                    return AuditReportType.KMU.ToString();
                }
                else if (this.AuditReportType.HasFlag(AuditReportType.HYB))
                {
                    return AuditReportType.HYB.ToString();
                }
                return null;
            }
        }

        public String KanzleiOrt
        {
            get
            {
                var manager = WpSettingsManager.Instance;
                // Reads the singleton manager, not the SettingsManager property, so this works
                // even when that property was never set.
                var ort = manager.GetSetting(WpConstants.KeyKanzleiOrt, SettingsScope.AnnualReport).Value;

                return ort;
            }
        }

        public String UnterzeichnerName
        {
            get
            {
                String name = String.Empty;
                // Takes the first team member marked as signer. It returns an empty string, not
                // null, when there is none or the name is blank.
                PruefungsTeamMitglied unterzeichner = WpSingleton.Instance.Pruefung.PruefungsTeamMitgliedList.FirstOrDefault(mitglied => mitglied.IstVersionUnterzeichner);
                if (unterzeichner != null)
                {
                    StringBuilder sb = new StringBuilder();
                    if (!String.IsNullOrWhiteSpace(unterzeichner.NameMitTitel))
                    {
                        sb.Append(unterzeichner.NameMitTitel);
                    }
                    if (sb.Length > 0)
                    {
                        name = sb.ToString();
                    }
                }
                return name;
            }
        }

        public String MitUnterzeichnerName
        {
            get
            {
                String name = String.Empty;
                // Unlike the signer, the co-signer is read directly from the audit. Null or a
                // blank name likewise yields an empty string.
                PruefungsTeamMitglied unterzeichner = WpSingleton.Instance.Pruefung.Mitunterzeichner;
                if (unterzeichner != null)
                {
                    StringBuilder sb = new StringBuilder();
                    if (!String.IsNullOrWhiteSpace(unterzeichner.NameMitTitel))
                    {
                        sb.Append(unterzeichner.NameMitTitel);
                    }
                    if (sb.Length > 0)
                    {
                        name = sb.ToString();
                    }
                }
                return name;
            }
        }

        public String StichtagVorjahrLong
        {
            get
            {
                var dbAccess = WpDbAccess.WpSoftDB;
                try
                {
                    // All three conditions must hold: the record must be the one this statement
                    // points to, must be marked as a prior-year statement and must point back to
                    // this statement. A one-sided link yields an empty string.
                    Jahresabschluss jahresabschlussOfVorjahr = dbAccess.Jahresabschluss.FirstOrDefault(
                        x =>
                            x.Id == Jahresabschluss.VorjahresabschlussId &&
                            x.IstVorjahresabschluss == true &&
                            x.VorjahresabschlussId == Jahresabschluss.Id);

                    if (jahresabschlussOfVorjahr != null)
                    {
                        if (jahresabschlussOfVorjahr.Prüfzeitraum != null)
                        {
                            if (jahresabschlussOfVorjahr.Prüfzeitraum.Stichtag.HasValue)
                            {
                                return jahresabschlussOfVorjahr.Prüfzeitraum.Stichtag.Value.ToString(WpSingleton.ReportLongDatePattern).Replace(' ', NonBreakingSpace);
                            }
                        }
                    }
                }
                finally
                {
                    // The connection is closed in finally so that it is also released when the
                    // query throws or one of the returns above exits early.
                    dbAccess.TryClose();
                }

                
                return String.Empty;
            }
        }

    }
}
