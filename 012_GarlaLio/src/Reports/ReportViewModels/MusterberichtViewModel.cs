/*
 * Supplies a report template with text and flags about the current mandant and one annual closing.
 * Name, place and legal form are read from WpSingleton.Instance.CurrentMandant on every access.
 * Dates and the salutation code come from the Jahresabschluss given to the constructor. The
 * legal-form flags are prefix tests on the string returned by Rechtsform, while RechtsformToken
 * checks the mandant's own flags first. Nothing is cached, so each property reflects the
 * singleton's state at the moment it is read.
 */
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
    public partial class MusterberichtViewModel : IReportViewModel
    {
        /// <summary>
        /// Replaces ordinary spaces in the long date texts, so a date such as day, month name and
        /// year cannot be broken across lines in the report.
        /// </summary>
        private const char NonBreakingSpace = '\u00A0';
        private const string YearFormat = "yyyy";

        public MusterberichtViewModel( Jahresabschluss jahresabschluss )
        {
            Jahresabschluss = jahresabschluss;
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

        public String Rechtsform
        {
            get
            {
                return WpSingleton.Instance.CurrentMandant.GetRechtsformAsString();
            }
        }

        public String RechtsformToken
        {
            get
            {
                // The mandant's flags are tested in this order and the first true one decides, so
                // a mandant with both the AG and GmbH flags set gets the AG text.
                if (WpSingleton.Instance.CurrentMandant.RechtsformAg == true) return "Aktiengesellschaft";
                if (WpSingleton.Instance.CurrentMandant.RechtsformGmbH == true) return "Gesellschaft mit beschränkter Haftung";
                if (WpSingleton.Instance.CurrentMandant.RechtsformGmbhCoKg == true) return "Gesellschaft mit beschränkter Haftung & Compagnie Kommanditgesellschaft";
                // RechtsformKmoAg is nullable, and a null value counts as false.
                if (WpSingleton.Instance.CurrentMandant.RechtsformKmoAg.GetValueOrDefault()) return "Aktiengesellschaft";
                // Reached only when no flag is set; it falls back to a prefix test on the
                // Rechtsform string, and anything else gets the GmbH text.
                if (Rechtsform.StartsWith("Ltd")) return "Geschäftsführer";
                return "Gesellschaft mit beschränkter Haftung";
            }
        }

        public String MandantName
        {
            get
            {
                return WpSingleton.Instance.CurrentMandant.MandantName;
            }
        }

        public String MandantNameMitRechtsform
        {
            get
            {
                // Appends the legal form with one space unless it is blank or already part of the
                // name: "Muster" with "GmbH" becomes "Muster GmbH", while "Muster GmbH" stays
                // unchanged.
                if (!String.IsNullOrWhiteSpace(Rechtsform) &&
                    !WpSingleton.Instance.CurrentMandant.MandantName.Contains(Rechtsform))
                {
                    return String.Concat(WpSingleton.Instance.CurrentMandant.MandantName, " ", Rechtsform);
                }
                return WpSingleton.Instance.CurrentMandant.MandantName;
            }
        }

        public Boolean RechtsformAg
        {
            get
            {
                // True only when Rechtsform starts with "AG"; every other string gives false.
                if (Rechtsform.StartsWith("AG")) return true;
                if (Rechtsform.StartsWith("GmbH")) return false;
                if (Rechtsform.StartsWith("GmbH & Co. KG")) return false;
                if (Rechtsform.StartsWith("GmbH Co KG")) return false;
                if (Rechtsform.StartsWith("Ltd")) return false;
                return false;
            }
        }

        public Boolean RechtsformGmbH
        {
            get
            {
                if (Rechtsform.StartsWith("AG")) return false;
                // A prefix test, so combined forms such as "GmbH & Co. KG" also count as GmbH
                // here.
                if (Rechtsform.StartsWith("GmbH")) return true;
                return false;
            }
        }

        public Boolean RechtsformGmbhCoKg
        {
            get
            {
                // Three spellings of the combined form are accepted, differing only in spacing and
                // punctuation.
                if (Rechtsform.StartsWith("GmbH & Co. KG")) return true;
                if (Rechtsform.StartsWith("GmbH & Co.KG")) return true;
                if (Rechtsform.StartsWith("GmbH Co KG")) return true;
                return false;
            }
        }

        public String Ort
        {
            get
            {
                return WpSingleton.Instance.CurrentMandant.Ort;
            }
        }

        public String Jahr
        {
            get
            {
                // Empty string when the closing has no Stichtag.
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
                // The pattern is taken from WpSingleton.ReportLongDatePattern, so the text depends
                // on that setting.
                return Jahresabschluss.Stichtag.HasValue ? Jahresabschluss.Stichtag.Value.ToString(WpSingleton.ReportLongDatePattern).Replace(' ', NonBreakingSpace) : String.Empty;
            }
        }

        public String EroeffnungstagLong
        {
            get
            {
                // Gives the day after the Stichtag one year earlier: a Stichtag of 31.12. gives
                // 1.1. of the same year. The day is added before the year is subtracted, so a
                // Stichtag of 28.02. in a year after a leap year gives 01.03., not 29.02.
                return Jahresabschluss.Stichtag.HasValue ? Jahresabschluss.Stichtag.Value.AddDays(1).AddYears(-1).ToString(WpSingleton.ReportLongDatePattern).Replace(' ', NonBreakingSpace) : String.Empty;
            }
        }

        public Boolean IsPlural
        {
            get
            {
                // Constant; no case here yields the plural.
                return false;
            }
        }

        public Int32? AnredeCode
        {
            get
            {
                // Null when there is no closing, unlike the date properties, which read
                // Jahresabschluss directly.
                return Jahresabschluss != null ? Jahresabschluss.SalutationType : default(Int32?);
            }
        }
    }
}
