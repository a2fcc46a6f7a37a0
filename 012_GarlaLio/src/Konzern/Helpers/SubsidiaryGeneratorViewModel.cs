/*
 * Keeps an editable list of subsidiaries that always ends with one blank entry for the next name
 * to be typed. Blank entries anywhere but the end are dropped. Each entry's colour and bold flag
 * are set from its position. The constructor, the collection setter and the key-press command all
 * run the same reconcile pass. A separate validation step records name-length errors under the
 * "Subsidiaries" key and reports them to the binding through the data-error interface.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using GarlaLio.MVVM.ViewModel;
using GarlaLio.Konzern.Models;
using GalaSoft.MvvmLight.Command;

namespace GarlaLio.Konzern.Helpers
{
    public class SubsidiaryGeneratorViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        private const int MAX_LENGTH_SUBSIDIARY_NAME = 50;
        private Category _category;
        private string _header;
        private ICommand _KeyPressedCommand;

        /// <summary>
        /// Maps a property name to its messages; AddError and ClearErrors together make sure a
        /// stored list is never empty.
        /// </summary>
        private readonly Dictionary<string, List<string>> _propertyErrors = new Dictionary<string, List<string>>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        private ObservableCollection<Subsidiary> _Subsidiaries = new ObservableCollection<Subsidiary>();

        private SubsidiaryGeneratorViewModel() { }

        public SubsidiaryGeneratorViewModel(Category category)
        {
            // Category must be set before the first pass, so that the initial blank entry inherits
            // it.
            this.Category = category;

            GetSubsidiaries();
        }

        public Category Category
        {
            get { return _category; }
            set { _category = value; }
        }
        public string Header
        {
            get { return _header; }
            set
            {
                if (value != _header)
                {
                    _header = value;
                    OnPropertyChanged(nameof(Header));
                }
            }
        }
        public ObservableCollection<Subsidiary> Subsidiaries
        {
            get { return _Subsidiaries; }
            set
            {
                if (value != null)
                {
                    if (value != _Subsidiaries)
                    {
                        _Subsidiaries = value;
                        // Reconciles the newly assigned collection, so it gains a trailing blank
                        // entry if it lacks one.
                        GetSubsidiaries();
                        OnPropertyChanged(nameof(Subsidiaries));
                    }
                }
            }
        }

        public ICommand KeyPressedCommand
        {
            get
            {
                // Created once on first access; every key press reruns the pass, so typing into
                // the last entry adds a fresh blank after it.
                return _KeyPressedCommand ?? (_KeyPressedCommand = new RelayCommand(this.KeyPressedAction));
            }
        }

        private void KeyPressedAction()
        {
            GetSubsidiaries();
        }

        /// <summary>
        /// Walks backwards so that RemoveAt only shifts entries already visited. Example with [A,
        /// B], both named: at index 1, B gets a blank added after it, making Count 3. B then gets
        /// Color 36 and is not bold. At index 0, A is kept and gets Color 72.
        /// </summary>
        private void GetSubsidiaries()
        {
            if (Subsidiaries.Count == 0)
            {
                Subsidiaries.Add(new Subsidiary()
                {
                    Category = this.Category
                });

                return;
            }

            // An entry appended at the last index raises Count, so later iterations compare
            // against the new length.
            int cnt = this.Subsidiaries.Count;

            while (cnt-- > 0)
            {
                var current = Subsidiaries[cnt];

                /// Der letzte in der Liste darf nicht leer sein
                if (cnt == this.Subsidiaries.Count - 1)
                {
                    if (!string.IsNullOrEmpty(current.Name))
                    {
                        Subsidiaries.Add(new Subsidiary()
                        {
                            Category = this.Category
                        });
                    }
                }
                else /// die in der Mitte der Liste dürfen aber nicht leer sein und müssem gelöscht werden
                {
                    if (string.IsNullOrEmpty(current.Name))
                    {
                        Subsidiaries.RemoveAt(cnt);
                    }
                }

                // Only fills in a category that is Unknown, and never overwrites one with Unknown.
                if (current.Category == Category.Unknown)
                {
                    if (this.Category != Category.Unknown)
                    {
                        current.Category = this.Category;
                    }
                }

                // Colour grows by 36 with each step away from the end of the list.
                current.Color = (int)((Subsidiaries.Count - 1 - cnt) * 36);

                current.IsBold = (Subsidiaries.Count - 1 == cnt) ? true : false;
            }
        }

        /// <summary>
        /// Fehlerüberwachung
        /// </summary>
        public void ValidateSubsidiary(string subsidiaryName)
        {
            // Clears old errors first, so an empty or valid name leaves no error behind.
            ClearErrors(nameof(Subsidiaries));

            if (String.IsNullOrEmpty(subsidiaryName))
            {
                return;
            }

            if(subsidiaryName.Length > MAX_LENGTH_SUBSIDIARY_NAME)
            {
                // Formats the "MaxLength" application resource with 50 as its argument.
                AddError(nameof(Subsidiaries), string.Format(Application.Current.FindResource("MaxLength").ToString(), MAX_LENGTH_SUBSIDIARY_NAME));
            }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            // Returns null for a property that has no recorded errors.
            if (_propertyErrors.ContainsKey(propertyName))
                return _propertyErrors[propertyName];

            return null;
        }

        private void NotifyErrorsChanged(string propertyName)
        {
            var handler = ErrorsChanged;

            if (handler != null) handler(this, new DataErrorsChangedEventArgs(propertyName));
        }

        private void AddError(string propertyName, string error)
        {
            if (!_propertyErrors.ContainsKey(propertyName)) _propertyErrors[propertyName] = new List<string>();
            // The same message is not stored twice, and ErrorsChanged fires only when something
            // was added.
            if (!_propertyErrors[propertyName].Contains(error))
            {
                _propertyErrors[propertyName].Add(error);
                NotifyErrorsChanged(propertyName);
            }
        }

        private void ClearErrors(string propertyName)
        {
            // ErrorsChanged fires only if errors existed for that property.
            if (_propertyErrors.ContainsKey(propertyName))
            {
                _propertyErrors.Remove(propertyName);
                NotifyErrorsChanged(propertyName);
            }
        }

        public bool HasErrors => _propertyErrors.Any();
    }
}
