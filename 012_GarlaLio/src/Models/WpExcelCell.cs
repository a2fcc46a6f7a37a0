using System;
using System.Windows;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq.Expressions;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using Mindscape.LightSpeed.Validation;

namespace GarlaLio.Models
{
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	[Serializable]
	[DataObject(true)]
	[Table(IdentityMethod=IdentityMethod.GuidComb)]
	public class WpExcelCell : Entity<Guid>
	{
		int _rowIndex;

		int _columnIndex;

		[ValidateLength(0, 250)]
		string _content;

		int _cellProperty;

		[ReverseAssociation("WpExcelCells")]
   		readonly EntityHolder<WpExcelGrid> _wpExcelGrid = new EntityHolder<WpExcelGrid>();

		Guid _wpExcelGridId;

		#region Factory Support
		

		public const string RowIndexField = "RowIndex";

		public const string ColumnIndexField = "ColumnIndex";

		public const string ContentField = "Content";

		public const string CellPropertyField = "CellProperty";

		public const string WpExcelGridIdField = "WpExcelGridId";
		#endregion
		#region Construction
		public WpExcelCell()
		{
		}
		#endregion
		#region Public Properties
		[DebuggerNonUserCode]
		public WpExcelGrid WpExcelGrid
		{
			get { return Get(_wpExcelGrid); }
			set { Set(_wpExcelGrid, value); }
		}

		[DebuggerNonUserCode]
		public int RowIndex
		{
			get { return Get(ref _rowIndex, "RowIndex"); } 
			set { Set(ref _rowIndex, value, "RowIndex"); }
		}
		[DebuggerNonUserCode]
		public int ColumnIndex
		{
			get { return Get(ref _columnIndex, "ColumnIndex"); } 
			set { Set(ref _columnIndex, value, "ColumnIndex"); }
		}
		[DebuggerNonUserCode]
		public string Content
		{
			get { return Get(ref _content, "Content"); } 
			set { Set(ref _content, value, "Content"); }
		}
		[DebuggerNonUserCode]
		public int CellProperty
		{
			get { return Get(ref _cellProperty, "CellProperty"); } 
			set { Set(ref _cellProperty, value, "CellProperty"); }
		}
		[DebuggerNonUserCode]
		public Guid WpExcelGridId
		{
			get { return Get(ref _wpExcelGridId, "WpExcelGridId"); } 
			set { Set(ref _wpExcelGridId, value, "WpExcelGridId"); }
		}
		public WpCellFlags CellFlags { get => (WpCellFlags)CellProperty; set => CellProperty = (int)value; }
		public bool HasCellFlag(WpCellFlags flag) { return (CellFlags & flag) == flag; }

		public void SetCellFlag(WpCellFlags flag) { CellFlags = CellFlags | flag; }

		public void ClearCellFlag(WpCellFlags flag) { CellFlags = CellFlags & ~flag; }

		#endregion
	}
}
