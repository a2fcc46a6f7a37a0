using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LinqToDB;
using GarlaLio;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

using Holders;

namespace GarlaLio
{
    internal partial class MainWindow : Window
    {
        /// <summary>
        /// Stores the given 'Jahresabschluss' as last opened entry of the current user
        /// and removes all older entries of that user beyond the four newest ones.
        /// Finally the menus are rebuilt.
        /// </summary>
        /// <param name="item"></param>
        private void SaveLastOpened(Jahresabschluss item)
        {
            using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                // An entry is keyed by statement and user, so reopening a statement refreshes its
                // timestamp rather than adding a second row.
                var last_opened = db.GetTable<LastOpenedJahresabschluss>().
                    FirstOrDefault(x => x.JahresabschlussId == item.Id && x.UserIdentity == Environment.UserName);

                if (last_opened == default)
                {
                    last_opened = new LastOpenedJahresabschluss()
                    {
                        JahresabschlussId = item.Id,
                        UserIdentity = Environment.UserName
                    };
                }

                last_opened.LastAccess = DateTime.Now;
                // The entry names the year-end's client and balance-sheet date (MandantName is a required column).
                last_opened.MandantName = item.Mandant.MandantName;
                last_opened.Stichtag = item.Stichtag;
                // The same call handles both a found row and the one built just above.
                db.InsertOrReplace(last_opened);
                db.Close();

                // The newest four by LastAccess stay; ToList runs the query, so Skip works in
                // memory on every entry of this user, including the one just saved.
                var greater_four = db.GetTable<LastOpenedJahresabschluss>().
                    Where(x => x.UserIdentity == Environment.UserName).
                    OrderByDescending(o => o.LastAccess).
                    ToList(). 
                    Skip(4); 

                foreach (var item1 in greater_four)
                    db.Delete(item1);
                                
                // finally
                db.Close();
            }

            InitializeMenus();
        }


        /// <summary>
        /// This method returns an IEnumerable of 'LastOpenedJahresabschluss'
        /// of the current user, after all entries without a 'Jahresabschluss' are deleted.
        /// The result is ordered by date of last access.
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        private IEnumerable<LastOpenedJahresabschluss> LoadRecentEntries(WpSoftDatabase db)
        {
            // Rows whose statement is gone are removed for all users, not only the current one.
            var purge_zero = db.GetTable<LastOpenedJahresabschluss>().
                Where(x => x.JahresabschlussId == null);

            foreach (var item1 in purge_zero)
                db.Delete(item1);

            // Newest first, so the first element is the most recently opened statement.
            var purge_identity = db.GetTable<LastOpenedJahresabschluss>().
                Where(x => x.UserIdentity == Environment.UserName).
                OrderByDescending(o => o.LastAccess).          
                ToList();  

            return purge_identity;
        }

        /// <summary>
        /// "Verlauf löschen": deletes the current user's recent entries and rebuilds the menus.
        /// </summary>
        private void ClearHistoryMenuItem_Click(object sender, RoutedEventArgs e)
        {
            using (WpSoftDatabase db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                foreach (var entry in LoadRecentEntries(db))
                    db.Delete(entry);
            }

            InitializeMenus();
        }

        /// <summary>
        /// rebuilds the menus
        /// </summary>
        public void InitializeMenus()
        {
            // Runs before the state and header updates, which read what it loads.
            LoadLastOpenedTemplates();
            UpdateMenuState();
            UpdateMenuHeader();
        }

        /// <summary>
        /// updates the visibility of the history menu items
        /// </summary>
        private void UpdateMenuState()
        {
            var menuItem = LastOpenedMenuItem;
            // The item shows only with a connection and no recorded history; the clear item
            // follows the opposite rule on HasLastOpened.
            bool visible = IsConnected && !HasLastOpened;

            menuItem.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            ClearHistoryMenuItem.Visibility = HasLastOpened ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
