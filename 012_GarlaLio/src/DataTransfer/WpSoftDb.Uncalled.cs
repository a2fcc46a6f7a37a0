// Members nothing calls: the description texts and the name parser of another program's databases (WPS AIS,
// NicomIE QA, WPS_QA_test); they need WpSoftDbType members and string extensions that exist nowhere. Moved verbatim from WpSoftDb.cs.
using System;
using System.Text.RegularExpressions;

namespace GarlaLio.DataTransfer
{
    public partial class WpSoftDb
    {
        public string Description
        {
            get
            {
                switch (this.DbType)
                {

                    // default(WpSoftDbType) is the enum's zero value, whatever member that is.
                    case default(WpSoftDbType): return "WPS AIS Database";
                    case WpSoftDbType.NicomIeQa: return "NicomIE QA Database";
                    default: return string.Format("WPS AIS Database {0} {1}", (int)this.DbType, this.AuditPeriod);

                }
            }
        }

        public string AuditPeriod
        {
            get
            {
                return string.Format("{0} - {1}", ((int)this.DbType) + 1);
            }
        }

    }
    public static partial class WpSoftDbTypeHelper
    {
        /// <summary>
        /// Returns Unknown for null input or when no rule below matches.
        /// </summary>
        public static WpSoftDbType GetDbType(string sourceDbName)
        {
            WpSoftDbType dbType = WpSoftDbType.Unknown;

            if (sourceDbName != null)
            {
                if (sourceDbName.EqualsNoCase("WPS_QA_test"))
                {
                    dbType = WpSoftDbType.WpsQaTest;
                }
                else
                {
                    // The match is unanchored at the start, so "Nicom" followed by a digit
                    // anywhere in the name selects NicomIeQa.
                    Regex r = new Regex(@"Nicom\d.*$");
                    var m = r.Match(sourceDbName);
                    if (m.Success)
                    {
                        dbType = WpSoftDbType.NicomIeQa;
                    }
                    else
                    {
                        var re = new Regex(@"\d*$");
                        sourceDbName = re.Replace(sourceDbName, "");
                        int PossibleDbType;

                        if (sourceDbName.ToIntIfPossible(out PossibleDbType))
                        {
                            // Only integers that name a defined member are cast; any other number
                            // leaves Unknown.
                            if (Enum.IsDefined(typeof(WpSoftDbType), PossibleDbType))
                            {
                                dbType = (WpSoftDbType)PossibleDbType;
                            }
                        }
                    }
                }
            }
            return dbType;
        }
    }
}
