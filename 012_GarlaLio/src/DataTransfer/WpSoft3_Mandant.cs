/*
 * Carries one Mandant's Guid and name through plain get/set properties without validation; a new
 * instance has Guid.Empty as its id and a null name until set.
 */
using System;

namespace GarlaLio.DataTransfer
{
    public class WpSoft3_Mandant
    {
        public WpSoft3_Mandant()
        {

        }

        private Guid mandantID;
        public Guid MandantId
        {
            get { return this.mandantID; }
            set { this.mandantID = value; }
        }

        private string mandantName;
        public string MandantName
        {
            get { return this.mandantName; }
            set { this.mandantName = value; }
        }
    }
}
