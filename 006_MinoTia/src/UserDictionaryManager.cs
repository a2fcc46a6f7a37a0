/*
 * Holds one process-wide array of break characters, which defaults to space, period, comma and
 * carriage return. The setter replaces the whole array, and every caller of the getter gets that
 * same array.
 */
using System.ComponentModel;
using System.Windows.Controls;

namespace MinoTia
{
    public static class UserDictionaryManager
    {
        static UserDictionaryManager()
        {
            BreakSigns = new char[] { ' ', '.', ',', '\r' };
        }

        static char[] breakSigns;
        /// <summary>
        /// Gets or Sets the breaking signs
        /// </summary>
        [Browsable(true)]
        [Description("Gets or Sets the breaking signs")]
        public static char[] BreakSigns
        {
            get { return breakSigns; }
            set { breakSigns = value; }
        }
    }
}
