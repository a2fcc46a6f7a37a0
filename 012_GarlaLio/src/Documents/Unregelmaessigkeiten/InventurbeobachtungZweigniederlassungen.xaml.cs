using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using MinoTia;

namespace GarlaLio.Documents.Unregelmaessigkeiten
{
    /// <summary>
    /// Zeigt die Hauptseite des Dokuments zur Befassung mit Unregelmässigkeiten.
    /// </summary>
    public partial class UnregelmaessigkeitenMainPage : WpBasicPage
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        public UnregelmaessigkeitenMainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Erlauben wir das strukturiert ausgeklappte Zeigen der Attachments?
        /// </summary>
        public override bool HasCollapsibleAttachments
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Jede Page hat an dieser Stelle eine individuelle Initialisierung.
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();
            // Only the judgement tab gets a result handler; the uncovering tab just follows its
            // outcome.
            CreatePageForTabsheet(EinschaetzungTab, typeof(EinschaetzungUnregelmaessigkeitenPage), new RoutedEventHandler(EinschaetzungUnregelmaessigkeitenPage_ResultChanged));
            CreatePageForTabsheet(AufdeckungTab, typeof(AufdeckungVonUnregelmaessigkeitenPage));

            // Wir versehen die übergeordneten Tabpages auch gleich mit einem Text.
            EinschaetzungTab.Header = Texts.texte.TXT_002951_UNR_001_3_A__UMGANG_MIT_GESCHAEFTSPARTNERN__ARBEITSTEIL_MANDANT;
            AufdeckungTab.Header = Texts.texte.TXT_002958_UNR_002_2_A__OFFENLEGUNG_VON_UNREGELMAESSIGKEITEN_ZULAESSIGE_LOESUNGEN;
        }

        /// <summary>
        /// Logik für den Fall, dass die Einschätzung der Page geändert wird.
        /// </summary>
        private void EinschaetzungUnregelmaessigkeitenPage_ResultChanged(object sender, RoutedEventArgs e)
        {
            // Wir aktualisieren die Tabpage nicht direkt, sondern erst
            // über den Dispatcher.
            if (sender is EinschaetzungUnregelmaessigkeitenPage)
            {
                // Any change of the judgement marks the judgement tab complete, whatever the
                // chosen value.
                EinschaetzungTab.SetBasicComplete(true);

                // The uncovering tab is adjusted only later through the dispatcher, not inside the
                // event itself.
                this.Dispatcher.BeginInvoke(new Action(
                    delegate
                    {
                        EinschaetzungUnregelmaessigkeitenPage einschaetzungPage = (EinschaetzungUnregelmaessigkeitenPage)sender;
                        AufdeckungVonUnregelmaessigkeitenPage myControl = null;

                        // While the uncovering tab page is not built yet, the handler is posted
                        // again, so the UI thread stays free to build it.
                        myControl = (AufdeckungVonUnregelmaessigkeitenPage)GetPageOfTabItem(AufdeckungTab);
                        if (myControl == null)
                        {
                            EinschaetzungUnregelmaessigkeitenPage_ResultChanged(sender, e);
                            return;
                        }
                        // A judgement that needs the uncovering opens its tab for input and marks
                        // it incomplete; otherwise the tab is marked complete and switched off.
                        if (einschaetzungPage.IsAufdeckungNeeded)
                            {
                                AufdeckungTab.SetBasicComplete(false);
                                myControl.HUC_Available = true;
                                myControl.HUC_RequestVisible = true;
                            }
                            else
                            {
                                AufdeckungTab.SetBasicComplete(true);
                                myControl.HUC_Available = false;
                        }
                        // Runs only after both tabs have their state, so the page total reflects
                        // the new judgement.
                        UpdateBasicComplete();

                    }
                ));

            }

            

        }

        /// <summary>
        /// Logik für das Speichern der Seite.
        /// </summary>
        public override void SavePage()
        {
            // Die untergeordneten Pages des Tabs sollen sich selbständig speichern.

            WpBasicPage page = UIHelper.FindLogicalChildren<WpBasicPage>(this).FirstOrDefault();

            // Without a child page there is nothing to save.
            if (page == null)
            {
                return;
            }

            page.SavePage();
        }

        private void tcUnregelmaessigkeiten_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The cast leaves null when the found descendant is another page, and then nothing
            // happens.
            AufdeckungVonUnregelmaessigkeitenPage myPage = UIHelper.FindLogicalChildren<WpBasicPage>(this).FirstOrDefault() as AufdeckungVonUnregelmaessigkeitenPage;

            if (myPage != null)
            {
                // A changed human list takes precedence; the inactivation call runs only when that
                // list is unchanged.
                if (HumanListChanged)
                {
                    myPage.AktualisiereAufgrundHumanListChange();
                }
                else
                {
                    myPage.TabPage_Inactivated();
                }
            }
        }
    }
}
