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
    public class MusterberichtViewModel : IReportViewModel
    {
        private const char NonBreakingSpace = '\u00A0';
        private const string YearFormat = "yyyy";

        public MusterberichtViewModel( Jahresabschluss jahresabschluss )
        {
            Jahresabschluss = jahresabschluss;
        }

        public Boolean HasAnhang
        {
            get
            {
                return WpSingleton.Instance.Pruefung.HasAnhang;
            }
        }

        private Jahresabschluss _jahresabschluss;

        public Jahresabschluss Jahresabschluss
        {
            get { return _jahresabschluss; }
            set { _jahresabschluss = value; }
        }

        private WpSettingsManager _settingsManager;

        public WpSettingsManager SettingsManager
        {
            get { return _settingsManager; }
            set { _settingsManager = value; }
        }

        private Report _report;

        public Report Report
        {
            get { return _report; }
            set { _report = value; }
        }

        private AuditReportType _auditReportType;

        public String Rechtsform
        {
            get
            {
                return WpSingleton.Instance.Mandant.Rechtsform;
            }
        }

        public String RechtsformToken
        {
            get
            {
                // The first matching flag wins, so a client with several flags set gets the
                // earliest token. Anything unmatched falls back to the GmbH wording.
                if (WpSingleton.Instance.Mandant.IstAg == true) return "Aktiengesellschaft";
                if (WpSingleton.Instance.Mandant.IstGmbH == true) return "Gesellschaft mit beschränkter Haftung";
                if (WpSingleton.Instance.Mandant.IstGmbHCoKg == true) return "Gesellschaft mit beschränkter Haftung & Compagnie Kommanditgesellschaft";
                // IstSe is nullable, and a null value counts as false.
                if (WpSingleton.Instance.Mandant.IstSe.GetValueOrDefault()) return "Aktiengesellschaft";
                if (WpSingleton.Instance.Mandant.IstLtd == true) return "Geschäftsführer";
                return "Gesellschaft mit beschränkter Haftung";
            }
        }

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

        public String MandantName
        {
            get
            {
                return WpSingleton.Instance.Mandant.Name;
            }
        }

        public String MandantNameMitRechtsform
        {
            get
            {
                // Appends the legal form only when the name does not already contain it. This
                // avoids output such as "Muster GmbH GmbH". The check is a case-sensitive
                // substring match.
                if (!String.IsNullOrWhiteSpace(Rechtsform) &&
                    !WpSingleton.Instance.Mandant.Name.Contains(Rechtsform))
                {
                    return String.Concat(WpSingleton.Instance.Mandant.Name, " ", Rechtsform);
                }
                return WpSingleton.Instance.Mandant.Name;
            }
        }

        public Boolean RechtsformAg
        {
            get
            {
                // Only a prefix of "AG" yields true. The later checks all return false, the same
                // as the fallback, so their order does not change the result.
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("AG")) return true;
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("GmbH")) return false;
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("GmbH & Co. KG")) return false;
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("GmbH Co KG")) return false;
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("Ltd")) return false;
                return false;
            }
        }

        public Boolean RechtsformGmbH
        {
            get
            {
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("AG")) return false;
                // "GmbH & Co. KG" also starts with "GmbH", so it counts as a GmbH here as well as
                // in RechtsformGmbhCoKg.
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("GmbH")) return true;
                return false;
            }
        }

        public Boolean RechtsformGmbhCoKg
        {
            get
            {
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("GmbH & Co. KG")) return true;
                if (WpSingleton.Instance.Mandant.Rechtsform.StartsWith("GmbH Co KG")) return true;
                return false;
            }
        }

        public String Ort
        {
            get
            {
                return WpSingleton.Instance.Mandant.Ort;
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

        public String Jahr
        {
            get
            {
                // A missing balance-sheet date gives an empty string in every date property rather
                // than a failure.
                return Jahresabschluss.Stichtag.HasValue ? Jahresabschluss.Stichtag.Value.ToString(YearFormat) : String.Empty;
            }
        }

        public String Stichtag
        {
            get
            {
                return Jahresabschluss.Stichtag.HasValue ? Jahresabschluss.Stichtag.Value.ToString("dd.MM.yyyy") : String.Empty;
            }
        }

        public String StichtagLong
        {
            get
            {
                // Spaces in the long date become non-breaking so the report never wraps between
                // day, month and year.
                return Jahresabschluss.Stichtag.HasValue ? Jahresabschluss.Stichtag.Value.ToString(WpSingleton.ReportLongDatePattern).Replace(' ', NonBreakingSpace) : String.Empty;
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

        public String EroeffnungstagLong
        {
            get
            {
                // Adding a day before subtracting the year gives the opening day of the fiscal
                // year: 31.12.2023 becomes 01.01.2023, and 30.06.2024 becomes 01.07.2023. For
                // 28.02.2023 the result is 01.03.2022. For 29.02.2024 it is 01.03.2023, whereas
                // subtracting the year first would give 01.03.2023 as well but through 28.02.2023.
                return Jahresabschluss.Stichtag.HasValue ? Jahresabschluss.Stichtag.Value.AddDays(1).AddYears(-1).ToString(WpSingleton.ReportLongDatePattern).Replace(' ', NonBreakingSpace) : String.Empty;
            }
        }

        public Boolean IsPlural
        {
            get
            {
                return false;
            }
        }

        public Int32? AnredeCode
        {
            get
            {
                // Returns null when no statement is set. The other properties dereference
                // Jahresabschluss without this check.
                return Jahresabschluss != null ? Jahresabschluss.AnredeCode : default(Int32?);
            }
        }
    }
}
