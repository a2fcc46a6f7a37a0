/*
 * Builds the second variant of the assigned-accounts report. InitPage sets up the same seven
 * inherited tabs with the same caption keys, but it uses ZugeordneteKontenEntwicklungSubPage and
 * its own set of enable flags. PrintPage passes the development list title to the base print
 * routine.
 */
using System.Diagnostics;
using log4net;
using System.Windows.Controls;
using GarlaLio.DataAccess;
using GarlaLio.Helpers;

namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    public class ZugeordneteKontenEntwicklungMainPage : ZugeordneteKontenMainPage
    {
        /// <summary>
        /// Logger named after the declaring type, which is found by reflection at type
        /// initialization.
        /// </summary>
        private static readonly ILog s_logger = LogManager.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);

        #region Override - Methoden

        /// <summary>
        /// Each tab first gets a ZugeordneteKontenEntwicklungSubPage through InitTabPage and then
        /// has its enabled state set. The captions come from the same string-pool keys as the
        /// final-list page, so both variants label their tabs alike.
        /// </summary>
        public override void InitPage()
        {
            // The IsDebugEnabled check skips building the context message when debug logging is
            // off.
            if (s_logger.IsDebugEnabled) s_logger.Debug(Texts.InitPageWithContext(this.GetType().FullName));
            Holders.TabPageInitializer.InitTabPage(this, FirstTab, typeof(ZugeordneteKontenEntwicklungSubPage), Holders.StringPool.ReadPackedString(435532));
            // A tab is enabled only when its flag reads nonzero. The flag indices start at 94652,
            // directly after the one read by ZugeordneteKontenEndgueltigSubPage, and rise by four
            // per tab.
            Holders.ElementEnabler.SetEnabled(FirstTab, Holders.EmbeddedData.ReadInt32(94652) != 0);
            Holders.TabPageInitializer.InitTabPage(this, SecondTab, typeof(ZugeordneteKontenEntwicklungSubPage), Holders.StringPool.ReadPackedString(435559));
            Holders.ElementEnabler.SetEnabled(SecondTab, Holders.EmbeddedData.ReadInt32(94656) != 0);
            Holders.TabPageInitializer.InitTabPage(this, ThirdTab, typeof(ZugeordneteKontenEntwicklungSubPage), Holders.StringPool.ReadPackedString(40748));
            Holders.ElementEnabler.SetEnabled(ThirdTab, Holders.EmbeddedData.ReadInt32(94660) != 0);
            Holders.TabPageInitializer.InitTabPage(this, FourthTab, typeof(ZugeordneteKontenEntwicklungSubPage), Holders.StringPool.ReadPackedString(41271));
            Holders.ElementEnabler.SetEnabled(FourthTab, Holders.EmbeddedData.ReadInt32(94664) != 0);
            Holders.TabPageInitializer.InitTabPage(this, FifthTab, typeof(ZugeordneteKontenEntwicklungSubPage), Holders.StringPool.ReadPackedString(41290));
            Holders.ElementEnabler.SetEnabled(FifthTab, Holders.EmbeddedData.ReadInt32(94668) != 0);
            Holders.TabPageInitializer.InitTabPage(this, SixthTab, typeof(ZugeordneteKontenEntwicklungSubPage), Holders.StringPool.ReadPackedString(435588));
            Holders.ElementEnabler.SetEnabled(SixthTab, Holders.EmbeddedData.ReadInt32(94672) != 0);
            Holders.TabPageInitializer.InitTabPage(this, SeventhTab, typeof(ZugeordneteKontenEntwicklungSubPage), Holders.StringPool.ReadPackedString(435619));
            Holders.ElementEnabler.SetEnabled(SeventhTab, Holders.EmbeddedData.ReadInt32(94676) != 0);
            // The closing debug message uses its own string-pool key and is guarded so the lookup
            // is skipped when debug logging is off.
            if (s_logger.IsDebugEnabled) s_logger.Debug(Holders.StringPool.ReadPackedString(435899));
        }
        /// <summary>
        /// Delegates to the base PrintPage overload with the development list title from Texts.
        /// </summary>
        public override void PrintPage()
        {
            PrintPage(Texts.Report_EntwicklungZuordnungsliste);
        }

        #endregion //Override - Methoden
    }
}
