using System;
using System.Text.RegularExpressions;

namespace GarlaLio.DataTransfer
{
    public class WpSoftDb
    {
        public WpSoftDb(WpSoftDbType dbType)
        {

            this.DbType = dbType;
            // DbName starts as the enum member's name, but both setters are public, so it can
            // later drift from DbType.
            this.DbName = dbType.ToString();
        }
        public WpSoftDbType DbType { get; set; }
        public string DbName { get; set; }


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
    public static class WpSoftDbTypeHelper
    {
        /// <summary>
        /// Compares the number in each member's name after its first three characters. Names
        /// shorter than three characters throw ArgumentOutOfRangeException. Names without a number
        /// there throw Exception, so members like Unknown cannot be compared.
        /// </summary>
        public static int DbTypeVersionCompare(WpSoftDbType dbType, WpSoftDbType compareValue)
        {
            int thisDbVersion = 0;
            var thisDbParsed = int.TryParse(dbType.ToString().Substring(3), out thisDbVersion);
            int compareDbVersion = 0;
            var compareDbParsed = int.TryParse(compareValue.ToString().Substring(3), out compareDbVersion);
            if (thisDbParsed && compareDbParsed)
            {
                return thisDbVersion.CompareTo(compareDbVersion);
            }
            else
            {
                throw new Exception(string.Format("Cannot compare {0} to {1}", dbType.ToString(), compareValue.ToString()));
            }
        }
        public static bool DbLessOrEqual(this WpSoftDbType thisDbType, WpSoftDbType compareWith)
        {
            var l = DbTypeVersionCompare(thisDbType, compareWith);
            return l <= 0;
        }
        public static bool DbGreaterOrEqual(this WpSoftDbType thisDbType, WpSoftDbType compareWith)
        {
            var l = DbTypeVersionCompare(thisDbType, compareWith);
            return l >= 0;
        }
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
