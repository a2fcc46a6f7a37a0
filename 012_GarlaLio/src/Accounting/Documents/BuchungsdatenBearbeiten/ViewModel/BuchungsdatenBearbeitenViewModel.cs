/*
 * Partial view model whose constructor initializes itself and then reads the
 * USE_ALTERNATIVE_CONTRAST_TRACKING app setting, setting the readonly isConfigured flag only when
 * that setting is present and converts to true.
 */
using GongSolutions.Wpf.DragDrop;
using log4net;
using Microsoft.Win32;
using MiteRio;
using MinoTia;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GarlaLio.Accounting.Helpers;
using GarlaLio.Commands;
using GarlaLio.DataAccess;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.Models.Entities;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.AccountingImport.ViewModels;


namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, IPersistentViewModel
    {
        #region constant properties
        public WpTreeRepository Repository { get; private set; }
        public Window View;

        /// <summary>
        /// Assigned only in the constructor; it stays false when the setting is absent, converts to
        /// no value, or converts to false.
        /// </summary>
        private readonly bool isConfigured;
        private DelegateCommand<string> importCommandCache;
        #endregion
        #region viewmodel properties
        #endregion

        public BuchungsdatenBearbeitenViewModel()
        {
            InitializeViewModel();
            // A missing key ends construction early, but InitializeViewModel has already run, so
            // initialization happens whether or not the setting exists.
            if ( System.Configuration.ConfigurationManager.AppSettings["USE_ALTERNATIVE_CONTRAST_TRACKING"] == null )
            {
                return;
            }
            bool? temp = System.Configuration.ConfigurationManager.AppSettings["USE_ALTERNATIVE_CONTRAST_TRACKING"].ToBool();
            if ( temp.HasValue && temp.Value )
            {
                isConfigured = true;
            }
        }
    }
}
