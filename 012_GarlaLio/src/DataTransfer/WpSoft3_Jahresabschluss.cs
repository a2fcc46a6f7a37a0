/*
 * Carries one Jahresabschluss record: its Guid, its Stichtag date and the Guid of its Mandant,
 * through plain get/set properties without validation. A new instance has Guid.Empty ids and
 * DateTime.MinValue as Stichtag until these are set.
 */
using System;

namespace GarlaLio.DataTransfer
{
    public class WpSoft3_Jahresabschluss
    {
        public WpSoft3_Jahresabschluss()
        {

        }

        private Guid jahresabschlussID;
        public Guid JahresabschlussId
        {
            get { return this.jahresabschlussID; }
            set { this.jahresabschlussID = value; }
        }

        private DateTime stichtag;
        public DateTime Stichtag
        {
            get { return this.stichtag; }
            set { this.stichtag = value; }
        }

        private Guid mandantID;
        public Guid MandantId
        {
            get { return this.mandantID; }
            set { this.mandantID = value; }
        }
    }
}
