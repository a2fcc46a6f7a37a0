/*
 * Reports whether the view model has unsaved changes by asking its Repository, supplying the dirty
 * flag for this partial class, which implements IPersistentViewModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using GongSolutions.Wpf.DragDrop;
using Holders;
using GarlaLio.Models.Entities;
using MinoTia.Algorithm;
using GarlaLio.Accounting.Helpers.Behaviors;
using GarlaLio.MVVM.Trees;
using GarlaLio.MVVM.ViewModel;
using GarlaLio.AccountingImport.ViewModels;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel : ViewModelBase, IPersistentViewModel
    {

        #region Public Properties

        /// <summary>
        /// Read-only and computed anew on each access by delegating to Repository.IsDirty(), so the
        /// view model keeps no dirty state of its own.
        /// </summary>
        public bool IsDirty
        {
            get { return Repository.IsDirty(); }
        }
        #endregion
        #region Commands

        #endregion
    }
}
