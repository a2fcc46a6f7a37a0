/*
 * Works out the previous year for a Jahresabschluss and caches the result in private fields shared
 * with other parts of the class. LoadPreviousYearData runs lazily the first time IsRumpfGjPrevious
 * or RumpfGjPrevious is read while hasShortPreviousYear is still null. It sets the previous year's
 * start date, whether that year was short, the column labels and the audit-report flag.
 * SplittedStichtag builds a two-date period from those results, and Mandant lazily loads and
 * caches the owning client.
 */
using LinqToDB;
using LinqToDB.Mapping;
using System;
using System.Linq;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.WpSettings;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss : Entity
    {
        private void LoadPreviousYearData()
        {
            // These key-based labels are defaults; label and previousYearStartupLabel are replaced
            // by Bezeichnung further down when the PRAK setting is on.
            label = LocalizedTextManager.Instance.GetTextForKey("kurz-bezeichnung-langes-gj");
            previousYearStartupLabel = LocalizedTextManager.Instance.GetTextForKey("kurz-bezeichnung-rumpf-gj");
            note = LocalizedTextManager.Instance.GetTextForKey("bezeichnung-lk");
            previousYearShortLabel = LocalizedTextManager.Instance.GetTextForKey("kurz-bezeichnung-prev");
            var settingsManager = WpSettings.WpSettingsManager.Instance;
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                var previousJa = db.Jahresabschlusses
                    .FirstOrDefault(x => x.Id == this.PreviousJahresabschlussId);

                if (previousJa != null)
                {
                    markedDate = previousJa.Stichtag;
                    // The end date is chosen in this order: the LetzerStichtagDatum value from the
                    // settings manager, then a stored LetzerStichtagDatum row whose DomainId is
                    // the previous statement's non-empty Id, then the previous statement's
                    // Stichtag.
                    if (settingsManager.GetSetting("LetzerStichtagDatum", null).GetDateTimeValue().HasValue)
                    {
                        markedDate = settingsManager.GetSetting("LetzerStichtagDatum", null).GetDateTimeValue().Value;
                    }
                    else
                    {
                        var setting = db.WpSettings
                            .FirstOrDefault(x => (x.Name == "LetzerStichtagDatum") && (x.DomainId == this.PreviousJahresabschlussId && x.DomainId != Guid.Empty));
                        if (setting != null)
                        {
                            if (!string.IsNullOrEmpty(setting.Value))
                            {
                                // DateTime.Parse uses the current culture and throws if the text
                                // is not a date; an empty value keeps the previous Stichtag.
                                markedDate = DateTime.Parse(setting.Value);
                            }
                        }
                        else
                        {
                            markedDate = previousJa.Stichtag;
                        }

                    }
                    createdDate = markedDate.Value;
                    // Any linked previous statement counts as a short previous year; setting
                    // hasShortPreviousYear here also marks the data as loaded.
                    hasShortPreviousYear = (bool?)true;
                }
                else
                {
                    var stichtag = Stichtag;
                    // With no previous statement, the start comes from SetDate called with this
                    // Stichtag's day and month and the year before; this needs Stichtag to be
                    // non-null.
                    createdDate = stichtag.Value.SetDate(stichtag.Value.Day, stichtag.Value.Month, stichtag.Value.Year - 1);
                    hasShortPreviousYear = (bool?)false;
                }

                hasStartupYear = false;
                // The setting must parse as a bool (for example "True" or "False"), or bool.Parse
                // throws.
                if (settingsManager.GetSetting("PrakAuszeichnungInGlaeubigerdarstellung", "False") != null
                    && bool.Parse(settingsManager.GetSetting("PrakAuszeichnungInGlaeubigerdarstellung", "False").Value))
                {
                    hasStartupYear = true;
                    // A null PrakAuszeichnung counts as false, so the label is just Bezeichnung.
                    label = this.PrakAuszeichnung.GetValueOrDefault(false) ? $"{Bezeichnung} [PRAK]" : Bezeichnung;
                    previousYearStartupLabel = PrakAuszeichnung.GetValueOrDefault(false) ? $"{Bezeichnung} [PRAK]" : Bezeichnung;
                }

                // Compares the client Id against one fixed Guid.
                isIndividualAuditReport = MandantId == Guid.Parse("d193777b-c449-4d87-925b-c88575f42374");

            }
        }

        public bool IsRumpfGjPrevious
        {
            get
            {
                if (hasShortPreviousYear == null)
                {
                    LoadPreviousYearData();
                }
                return hasShortPreviousYear.Value;
            }
        }

        public DateTime? RumpfGjPrevious
        {
            get
            {
                if (hasShortPreviousYear == null)
                {
                    LoadPreviousYearData();
                }
                return markedDate;
            }
        }

        /// <summary>
        /// Does not trigger LoadPreviousYearData, so it reads only what an earlier load or the
        /// setter stored.
        /// </summary>
        public DateTime PreviousYearStart { get => createdDate; set => createdDate = value; }

        /// <summary>
        /// With Stichtag 2023-12-31 and no short previous year, the result is [2023-01-01,
        /// 2023-12-31]. With a short previous year it is [RumpfGjPrevious, Stichtag]. With no
        /// Stichtag it is empty.
        /// </summary>
        public DateTime[] SplittedStichtag
        {
            get
            {
                if (Stichtag != null)
                {
                    if (IsRumpfGjPrevious)
                    {
                        var result = new DateTime[2];
                        result[0] = RumpfGjPrevious.Value;
                        result[1] = Stichtag.Value;

                        return result;
                    }

                    var result2 = new DateTime[2];
                    result2[0] = Stichtag.Value.AddYears(-1).AddDays(1);
                    result2[1] = Stichtag.Value;

                    return result2;
                }

                return new DateTime[0];
            }
        }

        public bool IsIndividualAuditReport { get => isIndividualAuditReport; set => isIndividualAuditReport = value; }
        public bool HasNewAuditReport => MandantId == Guid.Parse("f93c81fc-79ef-4064-bba6-9a38a24615d8");

        /// <summary>
        /// Queries by MandantId on first read and caches the row; if no row is found the cache
        /// stays null and the next read queries again.
        /// </summary>
        public Mandant Mandant
        {
            get
            {
                if (mandant == null)
                {
                    using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                    {
                        mandant = db.Mandants.FirstOrDefault(x => x.Id == this.MandantId);
                    }
                }

                return mandant;
            }
            set
            {
                // Assigning a value replaces the cache, so no query runs while it is non-null.
                mandant = value;
            }
        }

        // Set by the page that names the year; held in memory only.
        [NotColumn] public bool? PrakAuszeichnung { get; set; }

        [NotColumn] public string Bezeichnung { get; set; }

        /// <summary>
        /// Labels of the year columns. The build holds no text table, so a key stands for its text.
        /// </summary>
        private sealed class LocalizedTextManager
        {
            public static readonly LocalizedTextManager Instance = new LocalizedTextManager();

            public string GetTextForKey(string key)
            {
                return key;
            }
        }
    }
}
