/*
 * Wraps a WpSoftDbType with a name taken from its enum text, and orders such types by a version
 * number read from that text. DbLessOrEqual and DbGreaterOrEqual both delegate to
 * DbTypeVersionCompare, so they throw on the same inputs.
 */
using System;
using System.Text.RegularExpressions;

namespace GarlaLio.DataTransfer
{
    public partial class WpSoftDb
    {
        public WpSoftDb(WpSoftDbType dbType)
        {

            this.DbType = dbType;
            // DbName starts as the enum member's name but stays settable, so it can later differ
            // from DbType.
            this.DbName = dbType.ToString();
        }
        public WpSoftDbType DbType { get; set; }
        public string DbName { get; set; }


    }
    public static partial class WpSoftDbTypeHelper
    {
        public static int DbTypeVersionCompare(WpSoftDbType dbType, WpSoftDbType compareValue)
        {
            int thisDbVersion = 0;
            // The version is the member name after its first three characters, so "Xyz12" yields
            // 12; names shorter than three characters make Substring throw.
            var thisDbParsed = int.TryParse(dbType.ToString().Substring(3), out thisDbVersion);
            int compareDbVersion = 0;
            var compareDbParsed = int.TryParse(compareValue.ToString().Substring(3), out compareDbVersion);
            // If either side fails to parse, this throws instead of returning an ordering.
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
            // Equal versions give 0 from CompareTo, so this returns true.
            return l <= 0;
        }
        public static bool DbGreaterOrEqual(this WpSoftDbType thisDbType, WpSoftDbType compareWith)
        {
            var l = DbTypeVersionCompare(thisDbType, compareWith);
            return l >= 0;
        }
    }
}
