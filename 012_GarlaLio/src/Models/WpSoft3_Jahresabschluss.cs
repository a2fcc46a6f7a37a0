/*
 * Plain data holder for a WpSoft3 Jahresabschluss record that pairs its id with a Stichtag date
 * and a MandantId; each property only reads or writes its backing field.
 */
using System;

namespace GarlaLio.Models
{
    public class WpSoft3_Jahresabschluss
    {
        Guid jahresabschlussId;
        DateTime stichtag;
        Guid mandantId;

        public Guid JahresabschlussId
        {
            get
            {
                return jahresabschlussId;
            }
            set
            {
                jahresabschlussId = value;
            }
        }

        public DateTime Stichtag
        {
            get
            {
                return stichtag;
            }
            set
            {
                stichtag = value;
            }
        }

        public Guid MandantId
        {
            get
            {
                return mandantId;
            }
            set
            {
                mandantId = value;
            }
        }

        /// <summary>
        /// Leaves both Guids empty and Stichtag at DateTime.MinValue until they are set.
        /// </summary>
        public WpSoft3_Jahresabschluss()
        {
            ;
        }
    }
}
