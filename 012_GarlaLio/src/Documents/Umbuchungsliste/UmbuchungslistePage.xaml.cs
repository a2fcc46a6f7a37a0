/*
 * Loads the reclassification records of the current Jahresabschluss, shows them through
 * UmbuchungslisteViewModel and writes them back on save. InitPage reads the accounts and the
 * records in one unit of work that is disposed once the view model holds them. For that reason
 * SavePage opens a second unit of work and attaches or adds each record according to its entity
 * state. Closing the page reloads mandant and Jahresabschluss data unless several pages close
 * together. A button handler deletes the form fields tied to a team member.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using Mindscape.LightSpeed.Querying;
using Mindscape.LightSpeed.Logging;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using GarlaLio.Commands;
using System.Reflection;

namespace GarlaLio.Documents.Umbuchungsliste
{
    /// <summary>
    /// Interaction logic for UmbuchungslistePage.xaml
    /// </summary>
    public partial class UmbuchungslistePage : WpBasicPage
    {
        private UmbuchungslisteViewModel viewModel;

        /// <summary>
        /// Accounts of the current Jahresabschluss as loaded in InitPage; they are also copied into
        /// the static account list of the item view models.
        /// </summary>
        private List<Account> allAccounts;

        private static readonly log4net.ILog Logger = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public UmbuchungslistePage()
        {
            InitializeComponent();
        }

        public override bool CanPageBeOpened()
        {
            return true;
        }

        public override void InitPage()
        {
            base.InitPage();

            ((LightSpeedContext)WpSingleton.Instance.DbContext).Logger = new ConsoleLogger();

            // A short-lived unit of work: the loaded entities outlive it and are saved later
            // through a new one in SavePage.
            using (var lsUW = WpSingleton.Instance.DbContext.CreateUnitOfWork())

            {
				this.allAccounts = (from a in lsUW.Accounts
													where a.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
													select a).ToList();

                // Only AccountingRecords whose source account belongs to the current Jahresabschluss are loaded.
                var accountingRecords = (from ar in lsUW.AccountingRecords
                                         where ar.SourceAccount.JahresabschlussId == WpSingleton.Instance.CurrentJahresabschluss.Id
                                         select ar).ToList(); 
                // Built after both queries, and its constructor fills the static account list
                // before wrapping records, so every item can resolve its account names.
                viewModel = new UmbuchungslisteViewModel(accountingRecords, allAccounts);
                this.DataContext = viewModel;
            }
        }

        public override bool CheckCanBeFinished()
        {
            return true;
        }

        public override void SavePage()
        {
            using (var lsUW = WpSingleton.Instance.DbContext.CreateUnitOfWork())
            {
                // Records in any state other than Modified or New, such as unchanged ones, are
                // skipped, so only edited and added rows reach the database.
                foreach (var item in viewModel.AccountingRecordItems)
                {
                    var ar = item.AccountingRecord;

                    if (ar.EntityState == EntityState.Modified)
                    {
                        // Attach brings the record, which was loaded by the disposed unit of work,
                        // into this one so that SaveChanges can include it.
                        lsUW.Attach(ar);
                    }
                    else if (ar.EntityState == EntityState.New)
                    {
                        lsUW.Add(ar);
                    }
                }


                lsUW.SaveChanges();
            }
        }

        private void Remove_Teammitglied(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                Button currButton = (Button)sender;

                if ((currButton.Tag != null) && (currButton.Tag is PruefungsTeamMitglied))
                {
                    PruefungsTeamMitglied currMember = (PruefungsTeamMitglied)currButton.Tag;

                    // Nothing is deleted unless the user answers Yes.
                    if (MessageBox.Show("Möchten Sie das ausgewählte Teammitglied:\n\n\r" 
                        + "Nachname: " + currMember.Nachname + "\n\r" 
                        + "Vorname: " + currMember.Vorname + "\n\n\r" 
                        + "wirklich löschen?", "Teammitglied löschen", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        using (var lsUW = WpSingleton.Instance.DbContext.CreateUnitOfWork())
                        {
                            lsUW.Attach(WpSingleton.Instance.CurrentJahresabschluss);

                            // Matches every WpFormalfeld of the current Jahresabschluss whose
                            // ContextId equals the member's id as a string, and Remove with this
                            // query removes all of the matches together.
                            Query currQuery = new Query(typeof(WpFormalfeld)) { QueryExpression = Entity.Attribute("JahresabschlussId") == WpSingleton.Instance.CurrentJahresabschluss.Id && Entity.Attribute("ContextId") == currMember.Id.ToString() };
                            lsUW.Remove(currQuery);

                            lsUW.SaveChanges();
                        }
                    }

                }
                CheckCanBeFinished();
            }
        }


        public override bool HasRefreshOnClose
        {
            get { return true; }
        }

        public override void ClosePage(bool isCloseMultiplePages)
        {
            /*try to make a better performance if multiple tb pages are closed, which
            is causd by reloading the mandant and the jap*/
            if (!isCloseMultiplePages)
            {
                WpSingleton.Instance.ReloadMandantAndJAP();
            }

            base.ClosePage(isCloseMultiplePages);
        }

        /// <summary>
        /// Because the self scrolling grid the scroll
        /// mouse wheel event is strange => set the scroll view manually
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {

            // Marked handled so the inner grid does not scroll as well. One line moves per wheel
            // event whatever the size of the delta, so a delta of 120 and a delta of 240 each give
            // a single LineUp.
            e.Handled = true;
            if (e.Delta > 0)
            {
                this.scrollArea.LineUp();
            }
            else
            {
                this.scrollArea.LineDown();
            }
        }

        
    }
}
