/*
 * Holds a nullable bool that is shown as a yes/no pair of check boxes. IsYes and IsNo are both
 * read from BoolValue. Setting either one to true selects that answer, and setting it to false
 * clears the value to null unless the other answer is selected. Every real change of BoolValue
 * raises ValueChanged, and then raises PropertyChanged for IsYes and IsNo once no nested change is
 * still running. OnBeforeValueChange lets subscribers veto a proposed value, but this class never
 * calls it itself.
 */
using System;
using System.ComponentModel;
using GarlaLio.MVVM.ViewModel;

namespace GarlaLio.MVVM.Helpers.ViewModel
{
    public class BoolCheckBoxGroupViewModel : ViewModelBase
    {
        public BoolCheckBoxGroupViewModel(bool? value, bool isEnabled)
        {
            IsEnabled = isEnabled;
            m_boolValue = value;
        }

        public delegate void SelectionChangedHandler(bool? newValue);

        public event SelectionChangedHandler ValueChanged;
        public event EventHandler<BoolCheckBoxGroupViewModel, CancelEventArgs<bool?>> BeforeValueChange;


        /// <summary>
        /// Counts BoolValue assignments that are still running, including ones made again from
        /// inside ValueChanged handlers.
        /// </summary>
        private int m_counter = 0;

        private bool? m_boolValue;
        public bool? BoolValue
        {
            get
            {
                return m_boolValue;
            }
            set
            {
                // An equal value returns without raising any events, which also stops a handler
                // that assigns the same value again.
                if (!Equals(m_boolValue, value))
                {
                    m_counter++;

                    m_boolValue = value;
                    ValueChanged?.Invoke(m_boolValue);

                    m_counter--;

                    // Only the outermost assignment notifies. For example, if a handler sets a new
                    // value, the counter goes 1, 2, 1, 0, so only one pair of notifications is
                    // raised, showing the final value.
                    if (m_counter == 0)
                    {
                        OnPropertyChanged(nameof(IsYes));
                        OnPropertyChanged(nameof(IsNo));
                    }
                }
            }
        }

        public bool IsYes
        {
            get
            {
                bool? value = BoolValue;
                return value == true;
            }
            set
            {
                if (value)
                    BoolValue = true;
                else
                {
                    // For example, unchecking Yes while the value is true gives null, because IsNo
                    // is false.
                    if (IsNo)
                        BoolValue = false;
                    else
                        BoolValue = null;
                }
            }
        }

        public bool IsNo
        {
            get
            {
                bool? value = BoolValue;
                return value == false;
            }
            set
            {
                if (value)
                    BoolValue = false;
                else
                {
                    if (IsYes)
                        BoolValue = true;
                    else
                        BoolValue = null;
                }
            }
        }

        public bool IsEnabled { get; }

        /// <summary>
        /// Returns true when nobody subscribes. Otherwise it returns false if Cancel is still set
        /// after all handlers have run.
        /// </summary>
        public bool OnBeforeValueChange(bool? newValue)
        {
            bool result = true;
            if (BeforeValueChange != null)
            {
                CancelEventArgs<bool?> e = new CancelEventArgs<bool?>(newValue);
                BeforeValueChange(this, e);
                result = e.Cancel == false;
            }

            return result;
        }
    }
}
