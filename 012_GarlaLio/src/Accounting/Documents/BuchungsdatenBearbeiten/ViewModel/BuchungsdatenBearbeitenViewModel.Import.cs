/*
 * Backs the account import command for the booking-data view model. The command is created once
 * and passes its string parameter to DoImport as the file dialog's title. DoImport builds the
 * dialog's filter from a fixed list of account readers and lets the user pick one or more files.
 * It then opens every chosen file and hands them together to the reader that belongs to the
 * selected filter. Each returned account is tied to the current year, marked New and added to the
 * repository, and finally the default view over AllAccounts is refreshed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Microsoft.SqlServer.Management.Common;
using Microsoft.Win32;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.Commands;
using GarlaLio.DataAccess;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Windows;
using IO = System.IO;
using GongSolutions.Wpf.DragDrop;
using MinoTia;
using Cyterix.Wpf.Controls;
using System.Windows.Controls.Primitives;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Accounting.Readers;
using GarlaLio.Models;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, IPersistentViewModel
    {
        #region Element Commands ################################################################
        #region Close
        #endregion //Close
        #region OpenTemplate

        #endregion // OpenTemplate

        #region Import

        public DelegateCommand<string> ImportCommand
        {
            get
            {
                // The command is built on the first get and cached, so every later get returns the
                // same instance.
                return importCommandCache =
                    importCommandCache ??
                    new DelegateCommand<string>((p) => DoImport(p));
            }
        }

        /// <summary>
        /// Lets the user pick account files, reads them with the reader whose filter was chosen and
        /// adds the accounts to the year the dialog edits (JahresabschlussForAccounting) in the
        /// repository.
        /// </summary>
        void DoImport(string title)
        {
            // The order of this list must match the filter order, because each reader adds one
            // description|extension pair to the filter string.
            var readers = new List<IAccountReader> { new DatevProAccountReader(), new GenericXlsxAccountReader() };
            var dialog = new OpenFileDialog
            {
                Title = title,
                Multiselect = true,
                Filter = string.Join("|", readers.Select(r => r.FilterDescription + "|" + r.FilterExtension))
            };
            // ShowDialog returns a nullable bool, so both cancel (false) and null leave the method
            // before any file is opened.
            if (dialog.ShowDialog() != true) return;

            // ToList opens every selected file before reading starts, and all of the streams go to
            // a single reader call.
            var streams = dialog.FileNames.Select(f => (IO.Stream)IO.File.OpenRead(f)).ToList();
            // FilterIndex counts from 1, so choosing the second filter gives index 2 and selects
            // readers[1], the GenericXlsxAccountReader.
            foreach (var account in readers[dialog.FilterIndex - 1].readAccountData(streams))
            {
                // Each account is assigned the Id of the year currently held by the singleton,
                // overwriting whatever the reader set.
                account.JahresabschlussId = WpSingleton.Instance.JahresabschlussForAccounting.Id;
                account.EntityState = DataAccess.DataModels.Utils.EntityState.New;
                Repository.AddAccount(account);
            }
            // Refreshes the default collection view over AllAccounts so that controls bound to it
            // show the added accounts.
            System.Windows.Data.CollectionViewSource.GetDefaultView(Repository.AllAccounts).Refresh();
        }
        #endregion //Import
        #region Transfer
        #endregion //Transfer
        #region Transfer Account Names
        #endregion //Transfer Account Names
        #region Open JAP
        #endregion //Open JAP
        #region TransferDavon
        #endregion //TransferDavon
        #region TransferIndividual
        #endregion //TransferIndividual
        #region TransferIndividualAccounts
        #endregion //TransferIndividualAccounts
        #region Save
        #endregion //Save
        #region Open Views
        #region Move
        #endregion //Move
        #region MoveToListCommand
        #endregion // MoveToListCommand
        #region MoveAllToListCommand
        #endregion // MoveAllToListCommand
        #region CollapseTreeCommand
        #endregion // CollapseTreeCommand
        #region ExpandTreeCommand
        #endregion // ExpandTreeCommand
        #region Unchanged Setting
        #endregion // Unchanged Setting
        #endregion //Open Views
        #endregion
        #region TreeFunction
        #region Drag and Drop Helpers
        #endregion //Drag and Drop Helpers
        #region ChangeNotification

        #endregion //ChangeNotification
        #endregion //TreeFunction
    }
}
