/*
 * Builds one variant of the assigned-accounts report. InitPage fills the seven tabs inherited from
 * ZugeordneteKontenMainPage, giving each a ZugeordneteKontenEndgueltigSubPage, a caption from the
 * string pool and an enabled state from an embedded integer flag. PrintPage passes this variant's
 * report title to the base print routine.
 */
using System.Diagnostics;
using log4net;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Helpers;

namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    public class ZugeordneteKontenEndgueltigMainPage : ZugeordneteKontenMainPage
    {
        /// <summary>
        /// Logger named after the declaring type, which is found by reflection at type
        /// initialization.
        /// </summary>
        private static readonly ILog s_logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        #region Override - Methoden

        /// <summary>
        /// All seven tabs get the same sub-page type and differ only in caption and enable flag.
        /// For each tab, SetEnabled runs after InitTabPage, so the flag acts on a tab that is
        /// already set up.
        /// </summary>
        public override void InitPage()
        {
            // The IsDebugEnabled check skips building the context message when debug logging is
            // off.
            if (s_logger.IsDebugEnabled) s_logger.Debug(Texts.InitPageWithContext(this.GetType().FullName));
            Holders.TabPageInitializer.InitTabPage(this, FirstTab, typeof(ZugeordneteKontenEndgueltigSubPage), Holders.StringPool.ReadPackedString(435532));
            // A tab is enabled only when its flag reads nonzero; zero disables it. The seven flag
            // indices start at 94620 and rise in steps of four, one per tab in order.
            Holders.ElementEnabler.SetEnabled(FirstTab, Holders.EmbeddedData.ReadInt32(94620) != 0);
            Holders.TabPageInitializer.InitTabPage(this, SecondTab, typeof(ZugeordneteKontenEndgueltigSubPage), Holders.StringPool.ReadPackedString(435559));
            Holders.ElementEnabler.SetEnabled(SecondTab, Holders.EmbeddedData.ReadInt32(94624) != 0);
            Holders.TabPageInitializer.InitTabPage(this, ThirdTab, typeof(ZugeordneteKontenEndgueltigSubPage), Holders.StringPool.ReadPackedString(40748));
            Holders.ElementEnabler.SetEnabled(ThirdTab, Holders.EmbeddedData.ReadInt32(94628) != 0);
            Holders.TabPageInitializer.InitTabPage(this, FourthTab, typeof(ZugeordneteKontenEndgueltigSubPage), Holders.StringPool.ReadPackedString(41271));
            Holders.ElementEnabler.SetEnabled(FourthTab, Holders.EmbeddedData.ReadInt32(94632) != 0);
            Holders.TabPageInitializer.InitTabPage(this, FifthTab, typeof(ZugeordneteKontenEndgueltigSubPage), Holders.StringPool.ReadPackedString(41290));
            Holders.ElementEnabler.SetEnabled(FifthTab, Holders.EmbeddedData.ReadInt32(94636) != 0);
            Holders.TabPageInitializer.InitTabPage(this, SixthTab, typeof(ZugeordneteKontenEndgueltigSubPage), Holders.StringPool.ReadPackedString(435588));
            Holders.ElementEnabler.SetEnabled(SixthTab, Holders.EmbeddedData.ReadInt32(94640) != 0);
            Holders.TabPageInitializer.InitTabPage(this, SeventhTab, typeof(ZugeordneteKontenEndgueltigSubPage), Holders.StringPool.ReadPackedString(435619));
            Holders.ElementEnabler.SetEnabled(SeventhTab, Holders.EmbeddedData.ReadInt32(94644) != 0);
            // The closing debug message is guarded the same way, so the string-pool lookup is
            // skipped when debug logging is off.
            if (s_logger.IsDebugEnabled) s_logger.Debug(Holders.StringPool.ReadPackedString(435630));
        }
        /// <summary>
        /// Delegates to the base PrintPage overload with the final assignment list title taken from
        /// Texts.
        /// </summary>
        public override void PrintPage()
        {
            PrintPage(Texts.Report_EndgueltigeZuordnungsliste);
        }

        #endregion //Override - Methoden
    }
}
