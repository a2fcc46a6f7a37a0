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
	[Table(IdColumnName="Id")]
	public class Note : Entity<Guid>
	{
		byte[] _description;

		bool _status;

		[ValidateLength(0, 250)]
		string _fromPerson;

		[ValidateLength(0, 250)]
		string _toPerson;

		DateTime? _finishedAt;

		Guid _wpDocumentValueId;

		[ReverseAssociation("Notes")]
   		readonly EntityHolder<WpDocumentValue> _wpDocumentValue = new EntityHolder<WpDocumentValue>();

		readonly DateTime _createdOn;

		readonly DateTime _updatedOn;

		#region Factory Support
		

		public const string DescriptionField = "Description";

		public const string StatusField = "Status";

		public const string FromPersonField = "FromPerson";

		public const string ToPersonField = "ToPerson";

		public const string FinishedAtField = "FinishedAt";

		public const string WpDocumentValueIdField = "WpDocumentValueId";

		public const string CreatedOnField = "CreatedOn";

		public const string UpdatedOnField = "UpdatedOn";
		#endregion
		#region Construction
		public Note()
		{
		}
		#endregion
		#region Public Properties
		[DebuggerNonUserCode]
		public WpDocumentValue WpDocumentValue
		{
			get { return Get(_wpDocumentValue); }
			set { Set(_wpDocumentValue, value); }
		}

		[DebuggerNonUserCode]
		public byte[] Description
		{
			get { return Get(ref _description, "Description"); } 
			set { Set(ref _description, value, "Description"); }
		}
		[DebuggerNonUserCode]
		public bool Status
		{
			get { return Get(ref _status, "Status"); } 
			set { Set(ref _status, value, "Status"); }
		}
		[DebuggerNonUserCode]
		public string FromPerson
		{
			get { return Get(ref _fromPerson, "FromPerson"); } 
			set { Set(ref _fromPerson, value, "FromPerson"); }
		}
		[DebuggerNonUserCode]
		public string ToPerson
		{
			get { return Get(ref _toPerson, "ToPerson"); } 
			set { Set(ref _toPerson, value, "ToPerson"); }
		}
		[DebuggerNonUserCode]
		public DateTime? FinishedAt
		{
			get { return Get(ref _finishedAt, "FinishedAt"); } 
			set { Set(ref _finishedAt, value, "FinishedAt"); }
		}
		[DebuggerNonUserCode]
		public Guid WpDocumentValueId
		{
			get { return Get(ref _wpDocumentValueId, "WpDocumentValueId"); } 
			set { Set(ref _wpDocumentValueId, value, "WpDocumentValueId"); }
		}
		[DebuggerNonUserCode]
		public DateTime CreatedOn
		{
			get { return _createdOn; }
		}

		[DebuggerNonUserCode]
		public DateTime UpdatedOn
		{
			get { return _updatedOn; }
		}
		#endregion
	}
}
