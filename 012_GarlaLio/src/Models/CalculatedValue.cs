using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using System;
using System.ComponentModel;

namespace GarlaLio.Models
{
    /// <summary>
    /// Represents a database table.
    /// </summary>
    [Serializable]
    [Table(IdentityMethod= IdentityMethod.GuidComb)]
	[DataObject]
	[System.CodeDom.Compiler.GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	public class CalculatedValue : Entity<System.Guid>
	{
		
		
		/// <summary>
        /// Defines the <see cref="ValueType" /> property.
        /// </summary>
		public const string ValueTypeField = "ValueType";
		private int _valueType;
		
		/// <summary>
        /// Defines the <see cref="Value" /> property.
        /// </summary>
		public const string ValueField = "Value";
		private double _value;
		
		/// <summary>
        /// Defines the <see cref="PreviousValue" /> property.
        /// </summary>
		public const string PreviousValueField = "PreviousValue";
		private double? _previousValue;
		
		/// <summary>
        /// Defines the <see cref="JahresabschlussId" /> property.
        /// </summary>
		public const string JahresabschlussIdField = "JahresabschlussId";
		private System.Guid _jahresabschlussId;




        public bool IsAccountingRelevant
        {
            get
            {
                if (ValueType == ValueIdentifiers.Assets ||
                    ValueType == ValueIdentifiers.Liabilities_And_Equity)
                {
                    return true;
                }
                return false;
            }
        }




        /// <summary>
        /// Jahresabschluss is a join entity that references an entity through the property <see cref="Jahresabschluss" />
        /// and contains a redundant copy of its key in the property <see cref="JahresabschlussId" />.
        /// </summary>
		[ReverseAssociation("CalculatedValues")]
		private	readonly EntityHolder<Jahresabschluss> _jahresabschluss = new EntityHolder<Jahresabschluss>();

		[System.Diagnostics.DebuggerNonUserCode()]
		public Jahresabschluss Jahresabschluss
		{
			get { return this.Get(_jahresabschluss); } 
			set { this.Set(_jahresabschluss, value); }
		}
		

		/// <summary>
		/// Gets or sets the value of the ValueType field.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public int ValueType
		{
			get { return Get(ref _valueType, "ValueType"); }
			set { Set(ref _valueType, value, "ValueType"); }
		}
		
		/// <summary>
		/// Gets or sets the value of the Value field.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public double Value
		{
			get { return Get(ref _value, "Value"); }
			set { Set(ref _value, value, "Value"); }
		}
		
		/// <summary>
		/// Gets or sets the value of the PreviousValue field.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public double? PreviousValue
		{
			get { return Get(ref _previousValue, "PreviousValue"); }
			set { Set(ref _previousValue, value, "PreviousValue"); }
		}
		
		/// <summary>
		/// Gets or sets the value of the JahresabschlussId field.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Guid JahresabschlussId
		{
			get { return Get(ref _jahresabschlussId, "JahresabschlussId"); }
			set { Set(ref _jahresabschlussId, value, "JahresabschlussId"); }
		}
	}
}
