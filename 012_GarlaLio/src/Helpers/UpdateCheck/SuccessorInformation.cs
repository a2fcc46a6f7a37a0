/*
 * Holds one successor release. ReleaseDate is parsed when set, and text that cannot be parsed
 * reads back as DateTime.MinValue's short date.
 */
using System;
using log4net;

namespace GarlaLio.Helpers.UpdateCheck
{
    internal sealed class SuccessorInformation
    {
        private DateTime _releaseDate;

        public string Version { get; set; }
        public string ReleaseDate
        {
            get { return _releaseDate.ToShortDateString(); }
            set { DateTime.TryParse(value, out _releaseDate); }
        }
        public string AuditPeriod { get; set; }
    }
}
