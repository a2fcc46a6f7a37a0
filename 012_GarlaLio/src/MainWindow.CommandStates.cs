/*
 * Sets whether commands routed to this handler are enabled, based on the open-mandant and
 * preset-edit state held by WpSingleton.Instance.
 */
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


using Holders;

namespace GarlaLio
{
    partial class MainWindow
    {
        #region CommandStates
        /// <summary>
        /// Enables the command only when a mandant is opened or preset edit mode is on; in every
        /// other state it is disabled.
        /// </summary>
        private void AccountingModuleActive_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
          // Even in those states, it stays disabled while the current mandant's Id equals the
          // WpPresetGuid.Mandant constant.
          if (GarlaLio.WpSingleton.Instance.IsMandantOpened || GarlaLio.WpSingleton.Instance.IsPresetEditMode)
            e.CanExecute = !GarlaLio.Interface.Constants.WpPresetGuid.Mandant.Equals(GarlaLio.WpSingleton.Instance.CurrentMandant.Id);
          else
            e.CanExecute = false;
        }

        #endregion CommandStates

    }
}
