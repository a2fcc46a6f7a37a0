/*
 * Hosts a tabbed report whose chapters are sub-pages created per tab in InitPage, each wired to
 * OnPageResultChanged. When a chapter's result changes, its tab is enabled. The next tab is then
 * unlocked on a background thread that polls the dispatcher until that tab's page exists,
 * refreshes it and raises the saved event. A change on the last tab instead rebuilds the table of
 * contents. Printing collects the printable chapters, numbers their headings, hides option blocks
 * that were not chosen, rebuilds the contents and prints all chapters as one PDF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Converters;

namespace GarlaLio.Documents.Musterbericht
{
    /// <summary>
    /// Interaction logic for MusterberichtMainPage.xaml
    /// </summary>
    public partial class MusterberichtMainPage
    {
        public MusterberichtMainPage()
        {
            InitializeComponent();
            IsFormalfeldNecessary = false;
            // The handlers below find pages and their neighbours by position in tcMusterbericht's
            // Items, so this container is what they index.
            SubPagesContainer = tcMusterbericht;
        }

        public override void InitPage()
        {
            base.InitPage();

            // Every chapter reports through OnPageResultChanged, which unlocks by tab position, so
            // the order of the tabs in tcMusterbericht sets the order in which chapters open up.
            CreatePageForTabsheet(tabInhaltsverzeichnis, typeof(InhaltsverzeichnisPage), OnPageResultChanged);
            CreatePageForTabsheet(tabPruefungsauftrag, typeof(PruefungsauftragPage), OnPageResultChanged);
            CreatePageForTabsheet(tabGrundsaetzlicheFeststellungen, typeof(GrundsaetzlicheFeststellungenPage), OnPageResultChanged);
            CreatePageForTabsheet(tabRechtlicheWirtschaftlicheVerhaeltnisse, typeof(RechtlicheWirtschaftlicheVerhaeltnissePage), OnPageResultChanged);
            CreatePageForTabsheet(tabDurchfuehrungPruefung, typeof(DurchfuehrungPruefungPage), OnPageResultChanged);
            CreatePageForTabsheet(tabOrdnungsmaessigkeitRechnungslegung, typeof(OrdnungsmaessigkeitRechnungslegungPage), OnPageResultChanged);
            CreatePageForTabsheet(tabWesentlichesJahresabschluss, typeof(WesentlichesJahresabschlussPage), OnPageResultChanged);
            CreatePageForTabsheet(tabAnalyseVermoegensErtragsFinanzlage, typeof(AnalyseVermoegensErtragsFinanzlagePage), OnPageResultChanged);
            CreatePageForTabsheet(tabFeststellungenErweiterungen, typeof(FeststellungenErweiterungenPage), OnPageResultChanged);
            CreatePageForTabsheet(tabWiedergabeBestaetigungsvermerk, typeof(WiedergabeBestaetigungsvermerkPage), OnPageResultChanged);
            CreatePageForTabsheet(tabSchlussbemerkung, typeof(SchlussbemerkungPage), OnPageResultChanged);
        }

        private void OnPageResultChanged(object sender, RoutedEventArgs e)
        {
            // Senders that are not chapter pages, or whose tab cannot be found, are ignored.
            MusterberichtSubBasicPage myPage = sender as MusterberichtSubBasicPage;
            if (myPage == null) return;
            int thisTabIndex = GetTabItemIndexByPage(myPage);
            if (thisTabIndex == -1) return;

            TabItem thisTab = tcMusterbericht.Items.GetItemAt(thisTabIndex) as TabItem;
            if (thisTab == null) return;
            thisTab.IsEnabled = true;

            // Example: with 11 tabs, a change on index 10 gives 11, which is past the end, so the
            // contents are rebuilt instead of a tab being unlocked.
            int nextTabIndex = thisTabIndex + 1;
            if (nextTabIndex >= tcMusterbericht.Items.Count)
            {
                InitialiereInhaltsverzeichnis();
                return;
            }

            TabItem nextTab = tcMusterbericht.Items.GetItemAt(nextTabIndex) as TabItem;
            if (nextTab == null) return;

            // Runs off the UI thread so that waiting for the next page does not block the
            // dispatcher; every read or write of UI state inside goes through Dispatcher.Invoke.
            Action actionEveryOtherWay = () =>
            {
                MusterberichtSubBasicPage page = null;
                while (page == null)
                {
                    Dispatcher.Invoke(new Action(() => page = (MusterberichtSubBasicPage)GetPageOfTabItem(nextTab)));
                    Thread.Sleep(100); //WICHTIG: GetPageOfTabItem gibt null zurück, solange die Page noch nicht aufgebaut ist
                }
                Dispatcher.Invoke(new Action(() =>
                {
                    // Enables the next tab, marks its page as needed and refreshes its result
                    // before the saved event is raised.
                    nextTab.IsEnabled = true;
                    page.IsPageRedundant = false;
                    page.RefreshResult(true);
                    RaisePageSavedEvent();
                }));
            };

            StartThreadedAction(actionEveryOtherWay);
        }

        /// <summary>
        /// Rebuilds the contents from scratch: its entries are cleared, then a table is added for
        /// each printable chapter, starting at index 1 so the tab at index 0 is skipped.
        /// </summary>
        private void InitialiereInhaltsverzeichnis()
        {
            InhaltsverzeichnisPage invPage = GetPageOfTabItem(tabInhaltsverzeichnis) as InhaltsverzeichnisPage;
            if (invPage == null) return;
            invPage.Posten.Children.Clear();
            for (int i = 1; i < tcMusterbericht.Items.Count; i++)
            {
                MusterberichtSubBasicPage subPage = GetPageOfTabItem(tcMusterbericht.Items.GetItemAt(i) as TabItem) as MusterberichtSubBasicPage;
                if (subPage == null) continue;
                if (subPage.CanBePrinted())
                    invPage.ErstelleTabelle(subPage);
            }
        }

        public override void PrintPage()
        {
            // The first pass keeps only chapters whose page exists and CanBePrinted, so the index
            // used for numbering below counts printed chapters only.
            List<WpBasicPage> subPages = new List<WpBasicPage>();
            for (int i = 0; i < tcMusterbericht.Items.Count; i++)
            {
                MusterberichtSubBasicPage subPage = GetPageOfTabItem(tcMusterbericht.Items.GetItemAt(i) as TabItem) as MusterberichtSubBasicPage;
                if (subPage == null) continue;
                if (subPage.CanBePrinted())
                    subPages.Add(subPage);
            }
            for (int i = 0; i < subPages.Count; i++)
            {
                MusterberichtSubBasicPage subPage = subPages[i] as MusterberichtSubBasicPage;
                if (subPage != null)
                {
                    // Example: if the tab at index 2 cannot be printed, the tab at index 3 gets i
                    // = 2 here, so the heading numbers have no gap.
                    subPage.SetzeNummerierungUeberschriften(i);
                    // A group named grp… with a Border named BD… prints that border as a row only
                    // when a radio box is checked and either the group name ends with
                    // _Doesnt_Clear or the checked text is ja, ignoring case; with nothing checked
                    // or any other answer it is hidden.
                    foreach (SynGroupBox group in subPage.FindLogicalChildren<SynGroupBox>().Where(gb => gb.Name.StartsWith("grp")))
                    {
                        Border subContainer = group.FindLogicalChildren<Border>().FirstOrDefault(bd => bd.Name.StartsWith("BD"));
                        if (subContainer != null)
                        {
                            SynRadioCheckBox cb = group.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(rcb => rcb.IsChecked);
                            if (cb == null)
                                WpProperties.SetPrintType(subContainer, PrintType.Hidden);
                            else
                            {
                                if (group.Name.EndsWith("_Doesnt_Clear") || cb.Text.Equals("ja", StringComparison.CurrentCultureIgnoreCase))
                                    WpProperties.SetPrintType(subContainer, PrintType.Row);
                                else
                                    WpProperties.SetPrintType(subContainer, PrintType.Hidden);
                            }
                        }
                    }
                }
            }
            // The contents are rebuilt just before printing, so they list the chapters that are
            // printable now.
            InitialiereInhaltsverzeichnis();
            PrintAllPagesInOne(subPages, true);
        }

        /// <summary>
        /// Prints the given chapters as one document: the printer merges them into one PDF (with
        /// footer when withFooter is set), which goes to the selected printer; no chapters, no print.
        /// </summary>
        private void PrintAllPagesInOne(List<WpBasicPage> pages, bool withFooter)
        {
            var printer = Helpers.PrintSignatures.GetSelectedPrinter();
            var pdfFile = printer.PagesToPdf(GarlaLio.Reports.WpPrinter.GetPdfPath(GetType().Name, printer.Options.Orientation), pages, null, null, withFooter);
            // An empty path means no PDF was produced, and then nothing is sent to the printer.
            if (!string.IsNullOrEmpty(pdfFile))
                printer.PrintPdfFile(pdfFile);
        }
    }
}
