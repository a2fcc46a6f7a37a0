/*
 * Builds a flat listing of all clients and their annual financial statements for a report view.
 * LoadContents opens a database context and walks the clients ordered by name. For each client it
 * appends to one observable collection a client row, then one row per Jahresabschluss, newest
 * first. ClientEntryViewModel is the row type: IsClientEntry tells client rows from statement
 * rows, and JapDueDateString formats the date shown for a statement.
 */
using System;
using System.Linq;
using GarlaLio.MVVM.ViewModel;
using System.Windows;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using Microsoft.Practices.ObjectBuilder2;
using GarlaLio.DataAccess;

namespace Holders
{
    class ReportContentViewModel: ViewModelBase
    {

        /// <summary>
        /// Readonly and only cleared and refilled, so a view bound to Contents keeps the same
        /// instance and sees each change through CollectionChanged.
        /// </summary>
        private readonly System.Collections.ObjectModel.ObservableCollection<ClientEntryViewModel> _content = new System.Collections.ObjectModel.ObservableCollection<ClientEntryViewModel>();

        public ReportContentViewModel()
        {
        }

        /// <summary>
        /// Represents the items within the control
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ClientEntryViewModel> Contents
        {
            get
            {
                return _content;
            }
        }

        public void LoadContents()
        {
            // Clearing first makes repeated calls replace the listing instead of appending
            // duplicates.
            _content.Clear();

            using (WpSoftDatabase dc = CommonModule.Get.GetDatabaseContext()) 
            {
                var x = from person in dc.Mandants
                        orderby person.MName
                        select person;
                // The client query and each nested Jahresabschluss collection are enumerated
                // inside the using block, before dc is disposed.
                foreach (Mandant person in x)
                {

                    _content.Add(new ClientEntryViewModel { ClientName = person.MName, ClientId = person.Id, IsClientEntry = true });
                    // Statements with the same BilanzStichtag are ordered by the higher
                    // GeschaeftsJahr first.
                    var q = from jap in person.Jahresabschluss
                            orderby jap.BilanzStichtag descending , jap.GeschaeftsJahr descending
                            select jap;
                    q.ForEach(jap =>
                        {
                            // A missing BilanzStichtag becomes DateTime.MinValue, and IsZmJap is
                            // set when GeschaeftsJahr is above zero.
                            _content.Add(new ClientEntryViewModel { ClientName = person.MName, ClientId = person.Id, JapDueDate = jap.BilanzStichtag ?? DateTime.MinValue, IsZmJap = (jap.GeschaeftsJahr > 0) });
                        });
                }
            }
        }

        /// <summary>
        /// bool for visibility console print button
        /// </summary>
        public System.Windows.Visibility IsPrintButtonVisible
        {
            get
            {
                // Hidden rather than Collapsed, so the button keeps its layout space when not
                // shown; the flag is read on every get and no change is announced.
                if(SW.Globals.IsDebugMode)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }
    }


    // represents one line of the listing
    class ClientEntryViewModel : GarlaLio.MVVM.ViewModel.ViewModelBase
    {
        private bool _isClientEntry = false;
        private string _clientName;
        private Guid _clientId;
        private DateTime _geschaeftsDate;
        private bool _isZmJahresabschluss;

        public bool IsClientEntry
        {
            get { return _isClientEntry; }
            set { _isClientEntry = value; }
        }

        public string ClientName
        {
            get { return _clientName; }
            set { _clientName = value; }
        }

        public Guid ClientId
        {
            get { return _clientId; }
            set { _clientId = value; }
        }

        public DateTime JapDueDate
        {
            get { return _geschaeftsDate; }
            set { _geschaeftsDate = value; }
        }

        public bool IsZmJap
        {
            get { return _isZmJahresabschluss; }
            set { _isZmJahresabschluss = value; }
        }

        public string JapDueDateString
        {
            get
            {
                // For example, 31.12.2020 with IsZmJap gives "31.12.2020 ZM"; client rows and rows
                // without a BilanzStichtag hold DateTime.MinValue and show "01.01.0001".
                return this.JapDueDate.ToString("dd.MM.yyyy") + (this.IsZmJap ? " ZM" : String.Empty);
            }
        }

    }
}
