using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using LinqToDB;
using Microsoft.Win32;
using MinoTia;

using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Reports.WordReports;

using SynCommander.SynCommander.SynComClass;

namespace Holders
{
    partial class MainWindow
    {
        #region CommandStates
        private void AccountingModuleActive_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          // A client must be open or preset editing active. Even then the command stays disabled
          // for the preset client itself.
          if (GarlaLio.WpSingleton.Instance.IsMandantOpen || GarlaLio.WpSingleton.Instance.IsPresetEditMode)
            e.CanExecute = !GarlaLio.Interface.Constants.WpPresetGuid.Mandant.Equals(GarlaLio.WpSingleton.Instance.CurrentMandant.Id);
          else
            e.CanExecute = false;
        }

        private void PreviousJap_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          bool canExecute = false;
          if (GarlaLio.WpSingleton.Instance.IsMandantOpen)
          {
            if (GarlaLio.WpSingleton.Instance.CurrentJahresabschluss != null)
            {
              if (GarlaLio.WpSingleton.Instance.CurrentJahresabschluss.BilanzVersionId.HasValue)
                canExecute = GarlaLio.WpSingleton.Instance.PreviousJapAvailable;
            }
          }
          e.CanExecute = canExecute;
          e.Handled = true;
        }

        private void PruefungsberichtHauptteil_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          bool canExecute = false;
          // Preset editing skips the check for an open client and statement. In every case the
          // result still depends on PreviousJapAvailable.
          if (GarlaLio.WpSingleton.Instance.IsPresetEditMode
              || (GarlaLio.WpSingleton.Instance.IsMandantOpen
                  && GarlaLio.WpSingleton.Instance.CurrentJahresabschluss != null
                  && GarlaLio.WpSingleton.Instance.CurrentJahresabschluss.BilanzVersionId.HasValue))
          {
            canExecute = GarlaLio.WpSingleton.Instance.PreviousJapAvailable;
          }
          e.CanExecute = canExecute;
          e.Handled = true;
        }

        private void CurrentJap_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          bool canExecute = false;
          if (GarlaLio.WpSingleton.Instance.IsMandantOpen)
          {
            if (GarlaLio.WpSingleton.Instance.CurrentJahresabschluss != null)
            {
              if (GarlaLio.WpSingleton.Instance.CurrentJahresabschluss.BilanzVersionId.HasValue)
                canExecute = GarlaLio.WpSingleton.Instance.CurrentJapAvailable;
            }
          }
          e.CanExecute = canExecute;
          e.Handled = true;
        }

        private void AccountingModuleEnabled_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          e.CanExecute = GarlaLio.WpSingleton.Instance.IsAccountingModuleEnabled;
          e.Handled = true;
        }

        private void UpdateMenuStates()
        {
          // Each pair of items is switched by one flag, so exactly one of the accounting entry and
          // the previous-statement entry shows, and likewise for the report and report-body
          // entries.
          AccountingModuleMenuItem.Visibility = !IsJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          PreviousJapMenuItem.Visibility = IsJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          CurrentJapMenuItem.Visibility = IsCurrentJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          ReportBodyMenuItem.IsEnabled = GarlaLio.WpSingleton.Instance.IsAccountingModuleEnabled;
          ReportMenuItem.Visibility = !IsJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          ReportBodyMenuItem.Visibility = IsJapModeActive ? Visibility.Visible : Visibility.Collapsed;
          QuickStartMenuItem.Visibility = IsCurrentJapModeActive ? Visibility.Visible : Visibility.Collapsed;
        }

        private void QuickStartMenu_Closed(object sender, RoutedEventArgs e)
        {
          // The storyboard is optional. If the resource is missing, closing the menu simply plays
          // no animation.
          Storyboard storyboard = TryFindResource("QuickStartMenuClosedStoryboard") as Storyboard;
          if (storyboard != null)
            storyboard.Begin();
        }

        private void qsGuV_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          bool enabled = GarlaLio.WpSingleton.Instance.IsAccountingModuleEnabled;
          e.CanExecute = enabled;
          ((SynMenuItemNumbered)sender).IsEnabled = enabled;
          e.Handled = true;
        }

        private void qsHauptteil_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          // The quick-start entry shares the enable rule of the main-section command.
          PruefungsberichtHauptteil_CanExecute(sender, e);
        }
        #endregion CommandStates

        #region BilanzExport
        public bool IsErlaeuterungsbericht => CurrentBilanzVersion?.BilanzExtern ?? false;
        public bool HasAbkuerzungsverzeichnisErlaeuterungsbericht => CurrentBilanzVersionAbkuerzungsverzeichnis is not null;

        private void HauptteilExportClick(object sender, RoutedEventArgs e)
        {
          bool synResult = false;
          // This is only the name proposed in the dialog. It is replaced by the chosen path once
          // the user confirms.
          string dateiname =  GarlaLio.Interface.Constants.Order.OrderGraphicHauptteil + ".pdf";
          SaveFileDialog sfd = new SaveFileDialog();
          sfd.FileName = dateiname;
          sfd.DefaultExt = ".pdf";
          sfd.Filter = "Dokumente (.pdf)|*.pdf";
          bool? parResult = sfd.ShowDialog();
          bool verschieben = false;

          try
          {
            // Started only after the save dialog has closed, so the dialog itself runs outside the
            // shelter.
            modSynSecureDocs.ShelterStart();  

            using (WpSoftDatabase wpDB = new WpSoftDatabase(SettingsHelper.GetLocalSqlLinq2DbSettingsWpSoft(GarlaLio.WpSingleton.Instance.Mandant)))
            {
                // Looks up the stored main-section document of the current statement.
                // CurrentJahresabschluss is dereferenced here without a null check.
                WpDocument wpd = wpDB.WpDocument.LoadWith( x => x.WpDefaultDocument).FirstOrDefault(x => x.JahresabschlussId == GarlaLio.WpSingleton.Instance.CurrentJahresabschluss.Id && x.WpDefaultDocumentId== GarlaLio.Interface.Constants.WpDefaultDocumentGuid.ZahlenmodulHauptteil);
              if (wpd != null)
              {
                if (parResult == true)
                {
                  WordExport we = new WordExport(wpd, GarlaLio.Converters.SynXMLDocumentParams.DefaultParams);
                  dateiname = sfd.FileName;
                  // The menu item's Tag must hold "True" or "False". A null Tag or any other text
                  // throws, which the catch logs, and no file is written.
                  if (Boolean.Parse(((MenuItem)sender).Tag.ToString()))
                    synResult = we.AutoExportToPdf(dateiname, true);
                  else
                    synResult = we.AutoExportToPdf(dateiname, false);
                }
              }
            }
            // Reached only when nothing above threw. It is also set when the user cancelled or no
            // document was found, so synResult alone decides whether the file is opened.
            verschieben = true;
          }
          catch (Exception ex)
          {
            Logger.Error(ex);
          }
          finally 
          { 
            // Runs on success and on failure, so the shelter begun before the export is always
            // reopened, even when the database or the export throws.
            modSynSecureDocs.ShelterOpen(); 
          }

                
          // A failed or cancelled export leaves synResult false and nothing is opened. When the
          // dialog was cancelled, dateiname still holds the default name, so the file check guards
          // against starting a stale file.
          if (verschieben && synResult )
          {
            if (File.Exists(dateiname))
              System.Diagnostics.Process.Start(dateiname);
          }
        }
        #endregion BilanzExport
    }
}
