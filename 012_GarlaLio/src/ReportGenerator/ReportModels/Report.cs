/*
 * Holds the header data of a generated report (client location, name and legal form, start and
 * closing date of the period) plus the list of its report items. Each property reads and writes
 * its own private field, except Jahr, which is computed from Stichtag on every read and has no
 * setter.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace ReportGenerator.ReportModels
{
    public partial class Report
    {
        #region variables
        private string _mOrt;
        private DateTime _mStichtag;
        private DateTime _mStartDate;
        private string _mMandantName;
        /// <summary>
        /// Typed as System.Enum, so a value from any enum type can be stored here.
        /// </summary>
        private Enum _mRechtsform;
        /// <summary>
        /// Starts as an empty list, so ReportItems is non-null until the setter assigns something
        /// else, including null.
        /// </summary>
        private List<ReportItem> _mReportItems = new List<ReportItem>();
        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        public Report()
        {

        }

        /// <summary>
        /// Mandanten-Ort
        /// </summary>
        public string Location
        {
            get
            {
                return _mOrt;
            }
            set
            {
                _mOrt = value;
            }
        }

        /// <summary>
        /// Stichtag des Abschlusses
        /// </summary>
        public DateTime Stichtag
        {
            get
            {
                return _mStichtag;
            }
            set
            {
                _mStichtag = value;
            }
        }

        /// <summary>
        /// Beginn des Abschlusses
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return _mStartDate;
            }
            set
            {
                _mStartDate = value;
            }
        }

        public string Jahr
        {
            get
            {
                var res = string.Empty;
                var sd = this.Stichtag;
                try
                {
                    // Passing only the culture's DateTimeFormatInfo uses the default general
                    // pattern, so the text holds the full date and time in the current thread's
                    // culture. Any exception leaves the empty string.
                    res = sd.ToString(Thread.CurrentThread.CurrentCulture.DateTimeFormat);
                }
                catch
                { }

                return res;
            }
        }

        /// <summary>
        /// Mandanten-Naem
        /// </summary>
        public string MandantName
        {
            get
            {
                return _mMandantName;
            }
            set
            {
                _mMandantName = value;
            }
        }

        /// <summary>
        /// Mandanten-Rechtsform
        /// </summary>
        public Enum Rechtsform
        {
            get
            {
                return _mRechtsform;
            }
            set
            {
                _mRechtsform = value;
            }
        }

        public List<ReportItem> ReportItems
        {
            get
            {
                return _mReportItems;
            }
            // Replaces the whole list reference, so code still holding the previous list no longer
            // sees the report's items.
            set
            {
                _mReportItems = value;
            }
        }
    }
}
