/*
 * Plain data holder that pairs a WpSoft3 MandantId with its name; each property only reads or
 * writes its backing field, and the empty constructor leaves the name null and the id Guid.Empty.
 */
using System;

namespace GarlaLio.Models
{
    public class WpSoft3_Mandant
    {
        Guid mandantId;
        string mandantName;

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

        public string MandantName
        {
            get
            {
                return mandantName;
            }
            set
            {
                mandantName = value;
            }
        }

        public WpSoft3_Mandant()
        {
            ;
        }
    }
}
