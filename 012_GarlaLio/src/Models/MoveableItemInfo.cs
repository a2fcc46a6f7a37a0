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
	public class MoveableItemInfo : Entity<Guid>
	{
		Guid _wpDocumentId;

		[ValidateLength(0, 250)]
		string _contextId;

		[ValidateLength(0, 250)]
		string _itemId;

		int _position;

		#region Factory Support
		

		public const string WpDocumentIdField = "WpDocumentId";

		public const string ContextIdField = "ContextId";

		public const string ItemIdField = "ItemId";

		public const string PositionField = "Position";
		#endregion
		#region Construction
		public MoveableItemInfo()
		{
		}
		#endregion
		#region Public Properties
		[DebuggerNonUserCode]
		public Guid WpDocumentId
		{
			get { return Get(ref _wpDocumentId, "WpDocumentId"); } 
			set { Set(ref _wpDocumentId, value, "WpDocumentId"); }
		}
		[DebuggerNonUserCode]
		public string ContextId
		{
			get { return Get(ref _contextId, "ContextId"); } 
			set { Set(ref _contextId, value, "ContextId"); }
		}
		[DebuggerNonUserCode]
		public string ItemId
		{
			get { return Get(ref _itemId, "ItemId"); } 
			set { Set(ref _itemId, value, "ItemId"); }
		}
		[DebuggerNonUserCode]
		public int Position
		{
			get { return Get(ref _position, "Position"); } 
			set { Set(ref _position, value, "Position"); }
		}
		#endregion
	}
}
