/*
 * View model for the selector window that wraps the caller's collection of checkable entities and
 * exposes it for binding. Setting IsAllSelected to a new value raises change notification and then
 * writes that value into IsChecked of every entity. SelectCommand and Close only invoke the close
 * action handed in by the window.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.ViewModel;
using GalaSoft.MvvmLight.Command;

namespace GarlaLio.Konzern.Windows
{
    public class SelectorWindowViewModel : ViewModelBase
    {
        #region backing fields

        /// <summary>
        /// Aktion zum Schliessen des Fensters 
        /// </summary>
        private Action _closeAction;

        /// <summary>
        /// Created lazily by SelectCommand, so every binding gets the same RelayCommand instance.
        /// </summary>
        private ICommand _selectCommand;

        /// <summary>
        /// The constructor replaces this initializer with its argument.
        /// </summary>
        private readonly ObservableCollection<CheckableEntity> _checkableEntities = new ObservableCollection<CheckableEntity>();
        /// <summary>
        /// Defaults to Multiple like the window's own field, but the two are not linked.
        /// </summary>
        private System.Windows.Controls.SelectionMode _selectionMode = System.Windows.Controls.SelectionMode.Multiple;
        private bool _isAllSelected;

        #endregion

        #region CTOR
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="SelectorWindowViewModel"/> Klasse.
        /// </summary>
        public SelectorWindowViewModel(ObservableCollection<CheckableEntity> checkableEntities, Action closeAction)
        {
            if (checkableEntities != null)
            {
                _checkableEntities = checkableEntities;
                // A null closeAction is accepted; Close then does nothing.
                if (closeAction != null)
                {
                    _closeAction = closeAction;
                }
            }
            else
            {
                // Only a null collection is rejected.
                throw new ArgumentNullException(nameof(checkableEntities));
            }
        }
        #endregion

        #region === P R O P E R T I E S ===

        /// <summary>
        /// Eine <see cref="CheckableEntity"/>-Liste welche binded wird.
        /// </summary>
        public ObservableCollection<CheckableEntity> CheckableEntities
        {
            get
            {
                return _checkableEntities;
            }
        }

        public ICommand SelectCommand
        {
            get
            {
                if (_selectCommand == null)
                {
                    // Running this command closes the window without setting DialogResult, unlike
                    // the window's Select_Click.
                    _selectCommand = new RelayCommand(Close);
                }
                return _selectCommand;
            }
        }

        /// <summary>
        /// Gibt an, ob alle Datensätze markiert sind.
        /// </summary>
        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }
            set
            {
                // Setting the same value again neither raises notification nor reapplies the
                // checks.
                if (value != _isAllSelected)
                {
                    _isAllSelected = value;
                    OnPropertyChanged(nameof(IsAllSelected));
                    // CheckAll runs after notification, so listeners see the new flag before the
                    // items change.
                    CheckAll();
                }
            }
        }

        public System.Windows.Controls.SelectionMode SelectionMode
        {
            get
            {
                return _selectionMode;
            }
            set
            {
                if (value != _selectionMode)
                {
                    _selectionMode = value;
                }
            }
        }

        #endregion

        protected void CheckAll()
        {
            foreach (CheckableEntity entity in this.CheckableEntities)
            {
                // Copies the flag to every entity: true checks all of them, false unchecks all of
                // them.
                entity.IsChecked = IsAllSelected;
            }
        }

        /// <summary>
        /// Schließt das Fenster.
        /// </summary>
        protected void Close()
        {
            _closeAction?.Invoke();
        }
    }
}
