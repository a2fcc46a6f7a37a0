/*
 * Extends the Jahresabschluss entity with storage of calculated values and with deciding whether
 * the current financial year is a short one (Rumpf) and when it starts. UpdateCalculatedValue
 * opens its own database connection on each call. It inserts, updates or deletes one
 * CalculatedValue row keyed by this entity's Id and a value type. ComputeRumpfGjCurrent fills the
 * shared isConfirmed flag and RumpfGjCurrent from a settings value or from the previous
 * Jahresabschluss; IsRumpfGjCurrent runs it lazily and CurrentYearStart builds on it. The
 * previous-year label properties load lazily through LoadPreviousYearData, and UpdateRumpfGj
 * forces both steps to run again.
 */
using System;
using GalaSoft.MvvmLight;
using LinqToDB;
using GarlaLio.DataAccess.DataModels.Utils;
using System.Linq;

namespace GarlaLio.Models.Entities
{
    public partial class Jahresabschluss : Entity
    {
        /// <summary>
        /// Returns false when a row was saved and true when both inputs are null, in which case any
        /// existing row is deleted. Only the values passed in are overwritten, so passing just
        /// _previousValue keeps the stored Value. Example: (5, 10.0, null) with no existing row
        /// creates one with ValueType 5 and Value 10.0 and returns false; a later (5, null, null)
        /// deletes that row and returns true.
        /// </summary>
        public bool UpdateCalculatedValue(int _valueType, double? _currentValue, double? _previousValue)
        {
            bool result = true;
            using (WpSoftDatabase dc = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                // FirstOrDefault takes the first row matching this Id and value type, or null when
                // none exists yet.
                CalculatedValue cv = dc.CalculatedValues.FirstOrDefault(p => p.JahresabschlussId == Id && p.ValueType == _valueType);
                if (_currentValue.HasValue || _previousValue.HasValue)
                {
                    if (cv == null)
                    {
                        cv = new CalculatedValue();
                        cv.ValueType = _valueType;
                        cv.JahresabschlussId = this.Id;
                    }
                    if (_currentValue.HasValue)
                    {
                        cv.Value = _currentValue.Value;
                    }
                    if (_previousValue.HasValue)
                    {
                        cv.PreviousValue = _previousValue.Value;
                    }
                    result = false;
                }
                if (cv != null)
                {
                    if (!_currentValue.HasValue && !_previousValue.HasValue)
                    {
                        dc.Delete(cv);
                        result = true;
                    }
                    else
                    {
                        dc.Save(cv);
                    }
                }
            }
            return result;
        }

        public bool IsGroessenKlasseDefined
        {
            get
            {
                // Reads the size class from the singleton's current Jahresabschluss rather than
                // from this instance; null, empty or whitespace all count as undefined.
                return !String.IsNullOrWhiteSpace(WpSingleton.Instance.CurrentJahresabschluss.GroessenKlasse);
            }
        }

        public bool IsRumpfGjCurrent
        {
            get
            {
                // ComputeRumpfGjCurrent assigns isConfirmed on every path, so after the first read
                // the result is cached until UpdateRumpfGj recomputes it.
                if (!isConfirmed.HasValue)
                {
                    ComputeRumpfGjCurrent();
                }

                return isConfirmed.HasValue ? isConfirmed.Value : false;
            }
        }

        private void ComputeRumpfGjCurrent()
        {
            var settings = GarlaLio.WpSettings.WpSettingsManager.Instance;
            // When hasShortPreviousYear holds a value, only the setting decides: a parseable start
            // date confirms a short current year, and anything else clears RumpfGjCurrent.
            bool? hasMandantVorjHGJ = this.hasShortPreviousYear;
            if (hasMandantVorjHGJ.HasValue)
            {
                if (settings.GetSetting(WpSettings.PropertyName.JAP.ZM.Grundsatzfragen.StartDateRumpfAktuellesJahr, null).Value != null)
                {
                    // TryParse makes an unparseable setting count as no short year here, whereas
                    // the branch below uses DateTime.Parse, which throws on the same input.
                    if (DateTime.TryParse(settings.GetSetting(WpSettings.PropertyName.JAP.ZM.Grundsatzfragen.StartDateRumpfAktuellesJahr, null).Value, out DateTime endOfRumpfGJ))
                    {
                        this.RumpfGjCurrent = endOfRumpfGJ;
                        isConfirmed = true;
                        return;
                    }
                }
                this.RumpfGjCurrent = null;
                isConfirmed = false;
                return;
            }
            // With hasShortPreviousYear null, a non-empty setting still takes precedence over
            // comparing the year-end dates.
            if (settings.GetSetting(WpSettings.PropertyName.JAP.ZM.Grundsatzfragen.StartDateRumpfAktuellesJahr, null).Value != null)
            {
                if (!String.IsNullOrEmpty(settings.GetSetting(WpSettings.PropertyName.JAP.ZM.Grundsatzfragen.StartDateRumpfAktuellesJahr, null).Value))
                {
                    this.RumpfGjCurrent = DateTime.Parse(settings.GetSetting(WpSettings.PropertyName.JAP.ZM.Grundsatzfragen.StartDateRumpfAktuellesJahr, null).Value);
                    isConfirmed = true;
                    return;
                }
            }
            // Fallback: the current year is short when its Stichtag is not exactly one year after
            // the previous Jahresabschluss's Stichtag. If either Stichtag is missing or the record
            // is not found, isConfirmed stays false and RumpfGjCurrent is not assigned.
            var previousJeId = this.PreviousJahresabschlussId;
            if (previousJeId.HasValue)
            {
                isConfirmed = false;
                using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
                {
                    var rx = db.Jahresabschlusses.FirstOrDefault(x => x.Id.Equals(this.PreviousJahresabschlussId));
                    if (rx != null)
                    {
                        var previousYearEnd = rx.Stichtag;
                        if (previousYearEnd.HasValue)
                        {
                            var curYEnd = this.Stichtag;
                            if (curYEnd.HasValue)
                            {
                                // Example: if the previous Stichtag plus one year falls three
                                // months after the current Stichtag, the dates differ, so the
                                // current year is short and begins one day after the previous
                                // Stichtag.
                                var expectedYearEnd = rx.Stichtag.Value.AddYears(1);
                                if (expectedYearEnd != this.Stichtag.Value)
                                {
                                    isConfirmed = true;
                                    var e = rx.Stichtag.Value;
                                    this.RumpfGjCurrent = e.AddDays(1);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                this.RumpfGjCurrent = null;
                isConfirmed = false;
            }
        }

        public DateTime? RumpfGjCurrent
        {
            get { return reviewedDate; }
            set { reviewedDate = value; }
        }
        public DateTime CurrentYearStart
        {
            get
            {
                // RumpfGjCurrent is set wherever isConfirmed becomes true, so Value is available
                // in this branch.
                if (this.IsRumpfGjCurrent)
                {
                    DateTime rumpfStart = this.RumpfGjCurrent.Value;
                    return rumpfStart;
                }
                // Otherwise the start is one day after the same date a year earlier, taken from
                // the singleton's current Jahresabschluss, which must have a Stichtag. Example: a
                // year ending on the last day of March starts on the first of April a year before.
                DateTime yearEnd = WpSingleton.Instance.CurrentJahresabschluss.Stichtag.Value;
                DateTime pyStart = yearEnd.AddYears(-1);
                return pyStart.AddDays(1);
            }
        }
        public string PreviousYear
        {
            get
            {
                // An empty label triggers LoadPreviousYearData on every read until it holds text;
                // a non-empty value assigned through the setter is returned without loading.
                if(String.IsNullOrEmpty(label))
                {
                    LoadPreviousYearData();
                }
                return this.label;
            }

            set { label = value; }
        }
        public string PreviousYearStartup
        {
            get
            {
                if (String.IsNullOrEmpty(previousYearStartupLabel))
                {
                    LoadPreviousYearData();
                }
                return this.previousYearStartupLabel;
            }

            set { previousYearStartupLabel = value; }
        }
        public string PreviousYearShort
        {
            get
            {
                if (String.IsNullOrEmpty(previousYearShortLabel))
                {
                    LoadPreviousYearData();
                }
                return this.previousYearShortLabel;
            }

            set { previousYearShortLabel = value; }
        }
        public string PreviousYearStartupShort
        {
            get
            {
                // Backed by the note field; like the other label getters, it loads only when its
                // own field is empty.
                if (String.IsNullOrEmpty(note))
                {
                    LoadPreviousYearData();
                }
                return this.note;
            }

            set { note = value; }
        }
        public void UpdateRumpfGj()
        {
            // Recomputes unconditionally, replacing the cached short-year result, before reloading
            // the previous-year data.
            ComputeRumpfGjCurrent();
            LoadPreviousYearData();
        }
    }
}
