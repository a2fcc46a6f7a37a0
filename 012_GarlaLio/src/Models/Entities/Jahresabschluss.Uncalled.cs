using System;
using GalaSoft.MvvmLight;
using LinqToDB;
using GarlaLio.DataAccess.DataModels.Utils;
using System.Linq;

namespace GarlaLio.Models.Entities
{
    // Kept out of the build: nothing calls these members; they need GarlaLio.Global.JahresabschlussMapping*,
    // which exist nowhere.
    public partial class Jahresabschluss
    {
        public string GetPreviousYearOrStartup(int mapping)
        {
            bool? HasMandantVorjHGJ = this.hasShortPreviousYear;
            if (HasMandantVorjHGJ.ToBool())
            {

                // The startup label applies only for these three mappings, and only when
                // HasMandantVorjHGJ is true.
                if (mapping == GarlaLio.Global.JahresabschlussMappingT ||
                    mapping == GarlaLio.Global.JahresabschlussMapping90 ||
                    mapping == GarlaLio.Global.JahresabschlussMapping4)
                {
                    return this.PreviousYearStartup;
                }
            }
            // For equity statements of a startup year, the short startup label is used even in the
            // long-form accessor.
            if(this.hasStartupYear)
            {
                if(mapping == GarlaLio.Global.JahresabschlussMappingEQAbsolut || mapping == GarlaLio.Global.JahresabschlussMappingEQRelativ)
                {
                    return PreviousYearStartupShort;
                }
            }
            return PreviousYear;
        }
        public string GetPreviousYearOrStartupShort(int mapping)
        {
            bool? HasMandantVorjHGJ = this.hasShortPreviousYear;
            if (HasMandantVorjHGJ.ToBool())
            {
                // The short variant covers fewer mappings than the long one: Mapping4 falls
                // through to PreviousYearShort.
                if (mapping == GarlaLio.Global.JahresabschlussMappingT ||
                    mapping == GarlaLio.Global.JahresabschlussMapping90)
                {
                    return this.PreviousYearStartupShort;
                }
            }
            return this.PreviousYearShort;
        }
    }
}
