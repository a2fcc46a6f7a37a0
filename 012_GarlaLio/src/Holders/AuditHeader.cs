/*
 * Holds an audit's header values as strings, keeping the audit date parsed behind a string
 * property.
 */
using System;

namespace Holders
{
    internal sealed class AuditHeader
    {
        private DateTime m_AuditDate;

        public string Version { get; set; }

        /// <summary>
        /// Where the offered update is downloaded from.
        /// </summary>
        public string Url { get; set; }

        public string AuditDate
        {
            get { return m_AuditDate.ToString(); }
            // A value that fails to parse sets the date to DateTime.MinValue; parsing and ToString
            // both use the current culture.
            set { DateTime.TryParse(value, out m_AuditDate); }
        }

        public string AuditPeriod { get; set; }
    }
}
