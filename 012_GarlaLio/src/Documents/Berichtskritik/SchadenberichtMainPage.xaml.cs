/*
 * Keeps a three-tab report critique view in step: the main critique tab's result decides whether
 * the waiver tab or the run tab is open, and the waiver tab's result can open the run tab.
 * InitPage asks for a page in each tab and hands change handlers to the first two. Each handler
 * defers its work to the dispatcher, fetches all three tab pages and reposts itself until every
 * one exists. Enabling sets both the tab item and the page inside it, and both handlers end by
 * focusing the tab control.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Newtonsoft.Json;
using GarlaLio.Interface;

namespace GarlaLio.Documents.Berichtskritik
{
    /// <summary>
    /// Interaktionslogik für SchadenberichtMainPage.xaml
    /// </summary>
    public partial class BerichtskritikMainPage : WpBasicPage
    {
        public BerichtskritikMainPage()
        {
            InitializeComponent();
            this.AllowDrop = true;
            SubPagesContainer = tabControl;
            // Registration waits for the Loaded event, which WPF can raise more than once for the
            // same page.
            this.Loaded += (sender, args) => PageChanges.Add(this, 0, 0);
        }

        public override bool HasCollapsibleAttachments
        {
            get
            {
                return false;
            }
        }

        public override void InitPage()
        {
            base.InitPage();
            // The run tab gets no change handler, so nothing it reports alters the other tabs from
            // here.
            CreatePageForTabsheet(berichtskritikTab, typeof(BerichtskritikPage), Berichtskritik_ResultChanged);
            CreatePageForTabsheet(verzichtTab, typeof(VerzichtBerichtskritikPage), VerzichtBerichtskritik_ResultChanged);
            CreatePageForTabsheet(durchfuehrungTab, typeof(DurchfuehrungBerichtskritikPage));
        }
            
        private void Berichtskritik_ResultChanged(object sender, RoutedEventArgs e)
        {
            // Only the main tab is enabled at once; the waiver and run tabs change later, inside
            // the deferred block.
            berichtskritikTab.IsEnabled = true;

            Dispatcher.BeginInvoke((Action)(() =>
            {
                VerzichtBerichtskritikPage ua = null;
                DurchfuehrungBerichtskritikPage ub = null;
                BerichtskritikPage uc = null;
                // While one of the three tab pages is not built yet, the handler is posted again,
                // so the UI thread stays free to build it.
                uc = GetPageOfTabItem(this.berichtskritikTab) as BerichtskritikPage;
                ua = GetPageOfTabItem(this.verzichtTab) as VerzichtBerichtskritikPage;
                ub = GetPageOfTabItem(this.durchfuehrungTab) as DurchfuehrungBerichtskritikPage;
                if (uc == null || ua == null || ub == null)
                {
                    Berichtskritik_ResultChanged(sender, e);
                    return;
                }

                // The cast requires the event to come from a BerichtskritikPage; any other sender
                // throws InvalidCastException.
                var tmp = (BerichtskritikPage)sender;
                // The review run need is checked before the waiver need, so if both are set, the review run
                // wins and the waiver is switched off.
                if (tmp.IsDurchfuehrungBerichtskritikNeeded)
                {
                    durchfuehrungTab.IsEnabled = true;
                    ub.IsEnabled = true;
                    verzichtTab.IsEnabled = false;
                    ua.IsEnabled = false;
                    // Turning off the waiver's check keeps a disabled tab from demanding input.
                    ua.IsPruefungRequired = false;
                }
                else if (tmp.IsVerzichtBerichtskritikNeeded)
                {
                    verzichtTab.IsEnabled = true;
                    ua.IsEnabled = true;
                    durchfuehrungTab.IsEnabled = false;
                    ub.IsEnabled = false;
                    // Likewise, the disabled run page stops requiring its check.
                    ub.IsPruefungRequired = false;
                }
                else
                {
                    // With neither need set, both tabs close, but neither page's
                    // IsPruefungRequired is touched, so earlier values stay.
                    verzichtTab.IsEnabled = false;
                    ua.IsEnabled = false;
                    durchfuehrungTab.IsEnabled = false;
                    ub.IsEnabled = false;
                }

                tabControl.Focus();
            }));
        }

        private void VerzichtBerichtskritik_ResultChanged(object sender, RoutedEventArgs e)
        {
            Dispatcher.BeginInvoke((Action)(() =>
            {
                VerzichtBerichtskritikPage ua = null;
                DurchfuehrungBerichtskritikPage ub = null;
                BerichtskritikPage uc = null;
                // As in the main handler, a missing page makes this block post itself again until
                // all three pages exist.
                uc = GetPageOfTabItem(this.berichtskritikTab) as BerichtskritikPage;
                ua = GetPageOfTabItem(this.verzichtTab) as VerzichtBerichtskritikPage;
                ub = GetPageOfTabItem(this.durchfuehrungTab) as DurchfuehrungBerichtskritikPage;
                if (uc == null || ua == null || ub == null)
                {
                    VerzichtBerichtskritik_ResultChanged(sender, e);
                    return;
                }


                // A null sender, or one of another type, leaves every tab as it was, and only the
                // focus call runs.
                if (sender != null && sender is VerzichtBerichtskritikPage abc)
                {
                    // A waiver page that needs the review run opens it and makes its check mandatory.
                    // Otherwise the review run is switched off, and its IsPruefungRequired keeps
                    // its previous value.
                    if (abc.IsDurchfuehrungBerichtskritikNeeded)
                    {
                        durchfuehrungTab.IsEnabled = true;
                        ub.IsEnabled = true;
                        ub.IsPruefungRequired = true;
                    }
                    else
                    {
                        durchfuehrungTab.IsEnabled = false;
                        ub.IsEnabled = false;
                    }
                }

                tabControl.Focus();
            }));
        }
    }
}
