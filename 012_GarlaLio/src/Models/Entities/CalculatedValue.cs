using LinqToDB.Mapping;
using System;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities {

    /// <summary>
    /// Saved accelerator values, this is offline calculation data from WPTool
    /// </summary>
    [LinqToDB.Mapping.Table( Schema = "dbo", Name = "CalculatedValues" )]
    public partial class CalculatedValue : Entity {
        
        private double _value;

        /// <summary>
        /// Nullable so that a value with no previous-year figure is stored as NULL rather than as
        /// 0, which would be a real value.
        /// </summary>
        private double? _previousValue;

        private Guid _jahresabschlussId;

        /// <summary>
        /// Stored as a plain int, so any number fits; the meaningful codes are 0 to 5 and 10, with
        /// no 6 to 9 between them.
        /// </summary>
        private int _valueType;

        /// <summary>
        /// Public constructor for CalculatedValues
        /// </summary>
        public CalculatedValue() {

        }

        /// <summary>
        /// Id of this row
        /// </summary>
        [PrimaryKey, NotNull]
        public override Guid Id {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        /// <summary>
        /// Accelerator value
        /// </summary>
        [Column,NotNull]
        public double Value {
            get { return _value; }
            set { SetProperty(ref _value, value); }
        }

        /// <summary>
        /// Previous year accelerator value
        /// </summary>
        [Column, Nullable]
        public double? PreviousValue {
            get { return _previousValue; }
            set { SetProperty(ref _previousValue, value); }
        }

        /// <summary>
        /// Id of the Jahresabschluss, containing the path
        /// </summary>
        [Column, NotNull]
        public Guid JahresabschlussId {
            get { return _jahresabschlussId; }
            set { SetProperty(ref _jahresabschlussId, value); }
        }

        /// <summary>
        /// Valence of the value (red 0, violet 1, green 2, orange 3, diamond 4, ignore 5, without 10).
        /// each one representing one number of the WPTool Steuerbuchhalter accelerator field item
        /// </summary>
        [Column, NotNull]
        public int ValueType {
            get { return _valueType; }
            set { SetProperty(ref _valueType, value); }
        }
    }
}
