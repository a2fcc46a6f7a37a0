/*
 * A bindable shareholder row for a list UI. Every setter raises PropertyChanged, even when the
 * value does not change. The display texts are built from a label that depends on Type and from
 * Position.
 */
using System;
using System.ComponentModel;
using Mindscape.LightSpeed;

namespace GarlaLio.Models
{
    public class ShareHolder : INotifyPropertyChanged
    {
        private int _position;
        private int _type;
        private string _userdefinedName;
        private double? _percentage;

        public ShareHolder()
        {
        }

        public int Position { get => _position; set { _position = value; OnPropertyChanged("Position"); } }
        public int Type { get => _type; set { _type = value; OnPropertyChanged(nameof(Type)); } }
        /// <summary>
        /// Gives "Anteilseigner" for type KapGes and "Gesellschafter" for any other type.
        /// </summary>
        private string Label
        {
            get
            {
                string label = "Gesellschafter - [bearbeiten]";
                if (Type == ShareHolderTypes.KapGes)
                {
                    label = "Anteilseigner - [bearbeiten]";
                }
                return label;
            }
        }
        public string UserdefinedName { get => _userdefinedName; set { _userdefinedName = value; OnPropertyChanged(nameof(UserdefinedName)); } }
        /// <summary>
        /// For example, a row whose type is not KapGes at Position 3 gets the name "Gesellschafter
        /// - [bearbeiten]3".
        /// </summary>
        public string Name => Label + (int) Position;
        /// <summary>
        /// Only positions above the fixed shareholder count can be deleted.
        /// </summary>
        public bool IsDeletable => (int)Position > ShareHolderTypes.NumberOfFixedShareHolders;
        public string AddToolTip => Label + "Position";
        /// <summary>
        /// Returns null for fixed rows, so they show no delete tooltip.
        /// </summary>
        public string DeleteToolTip
        {
            get
            {
                if (!IsDeletable)
                {
                    return null;
                }
                return Label + (int) Position + " löschen";
            }
        }
        public double? Percentage { get => _percentage; set { _percentage = value; OnPropertyChanged(nameof(Percentage)); } }

        #region PropertyChangedHelpers

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
