using System;
using System.Windows.Controls;
using GarlaLio.Accounting.Reports.ZugeordneteKonten;

namespace Holders
{
    /// <summary>
    /// Fills a tab of the assigned-accounts list with its page under the given header.
    /// </summary>
    internal static class TabPageInitializer
    {
        internal static void InitTabPage(ZugeordneteKontenMainPage page, TabItem tabItem, Type pageType, string header)
        {
            ZugeordneteKontenMainPage.InitTabPage(page, tabItem, pageType, header);
        }
    }
}
