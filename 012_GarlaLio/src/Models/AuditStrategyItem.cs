using System;
using System.Linq;
using System.CodeDom.Compiler;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Linq;
using System.ComponentModel;

namespace GarlaLio.Models {
	///<summary>
	///AuditStrategyItem
	///</summary>
	[Serializable]
	[DataObject]
	[GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
	public class AuditStrategyItem : Entity<Guid> {
		
		/// <summary>Field name for <see cref="IsWesentlichJa" />.</summary>
		public const string IsWesentlichJaField = "IsWesentlichJa";
		
		/// <summary>Field name for <see cref="IsSonstigeRisikenJa" />.</summary>
		public const string IsSonstigeRisikenJaField = "IsSonstigeRisikenJa";
		
		/// <summary>Field name for <see cref="ZusatzHinweise1" />.</summary>
		public const string ZusatzHinweise1Field = "ZusatzHinweise1";
		
		/// <summary>Field name for <see cref="IsIKSJa" />.</summary>
		public const string IsIKSJaField = "IsIKSJa";
		
		/// <summary>Field name for <see cref="IsEinzelfallJa" />.</summary>
		public const string IsEinzelfallJaField = "IsEinzelfallJa";
		
		/// <summary>Field name for <see cref="ZusatzHinweise2" />.</summary>
		public const string ZusatzHinweise2Field = "ZusatzHinweise2";
		
		/// <summary>Field name for <see cref="IsWesentlichNein" />.</summary>
		public const string IsWesentlichNeinField = "IsWesentlichNein";
		
		/// <summary>Field name for <see cref="IsSonstigeRisikenNein" />.</summary>
		public const string IsSonstigeRisikenNeinField = "IsSonstigeRisikenNein";
		
		/// <summary>Field name for <see cref="IsIKSNein" />.</summary>
		public const string IsIKSNeinField = "IsIKSNein";
		
		/// <summary>Field name for <see cref="IsEinzelfallNein" />.</summary>
		public const string IsEinzelfallNeinField = "IsEinzelfallNein";
		
		/// <summary>Field name for <see cref="IsVorabeinschaetzungJa" />.</summary>
		public const string IsVorabeinschaetzungJaField = "IsVorabeinschaetzungJa";
		
		/// <summary>Field name for <see cref="IsVorabeinschaetzungNein" />.</summary>
		public const string IsVorabeinschaetzungNeinField = "IsVorabeinschaetzungNein";
		
		/// <summary>Field name for <see cref="JahresabschlussId" />.</summary>
		public const string JahresabschlussIdField = "JahresabschlussId";
		
		/// <summary>Field name for <see cref="WpDocumentId" />.</summary>
		public const string WpDocumentIdField = "WpDocumentId";
		
		/// <summary>Field name for <see cref="WpDefaultDocumentId" />.</summary>
		public const string WpDefaultDocumentIdField = "WpDefaultDocumentId";
		
		[ReverseAssociation("AuditStrategyItems")]
		private readonly EntityHolder<Jahresabschluss> _jahresabschluss;
		[ReverseAssociation("AuditStrategyItems")]
		private readonly EntityHolder<WpDocument> _wpDocument;
		[ReverseAssociation("AuditStrategyItems")]
		private readonly EntityHolder<WpDefaultDocument> _wpDefaultDocument;
		private bool _isWesentlichJa;
		private bool _isSonstigeRisikenJa;
		private byte[] _zusatzHinweise1;
		private bool _isIKSJa;
		private bool _isEinzelfallJa;
		private byte[] _zusatzHinweise2;
		private bool _isWesentlichNein;
		private bool _isSonstigeRisikenNein;
		private bool _isIKSNein;
		private bool _isEinzelfallNein;
		private bool _isVorabeinschaetzungJa;
		private bool _isVorabeinschaetzungNein;
		private Guid _jahresabschlussId;
		private Guid? _wpDocumentId;
		private Guid _wpDefaultDocumentId;
		
		///<summary>
		///Primary constructor for AuditStrategyItem
		///</summary>
		public AuditStrategyItem() {
			_jahresabschluss = new EntityHolder<Jahresabschluss>();
			_wpDocument = new EntityHolder<WpDocument>();
			_wpDefaultDocument = new EntityHolder<WpDefaultDocument>();
			var doc = new System.Windows.Documents.FlowDocument();
			doc.SetDefaultStyle();
			var tr = new System.Windows.Documents.TextRange(doc.ContentStart, doc.ContentEnd);
			using(var stream = new System.IO.MemoryStream()) {
				tr.Save(stream, System.Windows.DataFormats.Xaml, true);
				this.ZusatzHinweise1 = stream.ToArray();
				this.ZusatzHinweise2 = stream.ToArray();
			}
			this.SetPropertyAccessMode(Mindscape.LightSpeed.PropertyAccessMode.FieldDirect, true);
		}
		
		/// <summary>Gets or sets the <see cref="Jahresabschluss" /> entity referenced by this <see cref="AuditStrategyItem" />.</summary>
		public Jahresabschluss Jahresabschluss {
			[System.Diagnostics.DebuggerNonUserCode]
			get { return Get(_jahresabschluss); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(_jahresabschluss, value); }
		}
		
		/// <summary>Gets or sets the <see cref="WpDocument" /> entity referenced by this <see cref="AuditStrategyItem" />.</summary>
		public WpDocument WpDocument {
			[System.Diagnostics.DebuggerNonUserCode]
			get { return Get(_wpDocument); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(_wpDocument, value); }
		}
		
		/// <summary>Gets or sets the <see cref="WpDefaultDocument" /> entity referenced by this <see cref="AuditStrategyItem" />.</summary>
		public WpDefaultDocument WpDefaultDocument {
			[System.Diagnostics.DebuggerNonUserCode]
			get { return Get(_wpDefaultDocument); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(_wpDefaultDocument, value); }
		}

		/// <summary>Gets or sets the <c>IsWesentlichJa</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsWesentlichJa {
			get { return Get(ref _isWesentlichJa, "IsWesentlichJa"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isWesentlichJa, value, "IsWesentlichJa"); }
		}
		
		/// <summary>Gets or sets the <c>IsSonstigeRisikenJa</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsSonstigeRisikenJa {
			get { return Get(ref _isSonstigeRisikenJa, "IsSonstigeRisikenJa"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isSonstigeRisikenJa, value, "IsSonstigeRisikenJa"); }
		}
		
		/// <summary>Gets or sets the <c>ZusatzHinweise1</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public byte[] ZusatzHinweise1 {
			get { return Get(ref _zusatzHinweise1, "ZusatzHinweise1"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _zusatzHinweise1, value, "ZusatzHinweise1"); }
		}
		
		/// <summary>Gets or sets the <c>IsIKSJa</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsIKSJa {
			get { return Get(ref _isIKSJa, "IsIKSJa"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isIKSJa, value, "IsIKSJa"); }
		}
		
		/// <summary>Gets or sets the <c>IsEinzelfallJa</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsEinzelfallJa {
			get { return Get(ref _isEinzelfallJa, "IsEinzelfallJa"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isEinzelfallJa, value, "IsEinzelfallJa"); }
		}
		
		/// <summary>Gets or sets the <c>ZusatzHinweise2</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public byte[] ZusatzHinweise2 {
			get { return Get(ref _zusatzHinweise2, "ZusatzHinweise2"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _zusatzHinweise2, value, "ZusatzHinweise2"); }
		}
		
		/// <summary>Gets or sets the <c>IsWesentlichNein</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsWesentlichNein {
			get { return Get(ref _isWesentlichNein, "IsWesentlichNein"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isWesentlichNein, value, "IsWesentlichNein"); }
		}
		
		/// <summary>Gets or sets the <c>IsSonstigeRisikenNein</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsSonstigeRisikenNein {
			get { return Get(ref _isSonstigeRisikenNein, "IsSonstigeRisikenNein"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isSonstigeRisikenNein, value, "IsSonstigeRisikenNein"); }
		}
		
		/// <summary>Gets or sets the <c>IsIKSNein</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsIKSNein {
			get { return Get(ref _isIKSNein, "IsIKSNein"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isIKSNein, value, "IsIKSNein"); }
		}
		
		/// <summary>Gets or sets the <c>IsEinzelfallNein</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsEinzelfallNein {
			get { return Get(ref _isEinzelfallNein, "IsEinzelfallNein"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isEinzelfallNein, value, "IsEinzelfallNein"); }
		}
		
		/// <summary>Gets or sets the <c>IsVorabeinschaetzungJa</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsVorabeinschaetzungJa {
			get { return Get(ref _isVorabeinschaetzungJa, "IsVorabeinschaetzungJa"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isVorabeinschaetzungJa, value, "IsVorabeinschaetzungJa"); }
		}
		
		/// <summary>Gets or sets the <c>IsVorabeinschaetzungNein</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public bool IsVorabeinschaetzungNein {
			get { return Get(ref _isVorabeinschaetzungNein, "IsVorabeinschaetzungNein"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _isVorabeinschaetzungNein, value, "IsVorabeinschaetzungNein"); }
		}
		
		/// <summary>Gets or sets the <c>JahresabschlussId</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public Guid JahresabschlussId {
			get { return Get(ref _jahresabschlussId, "JahresabschlussId"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _jahresabschlussId, value, "JahresabschlussId"); }
		}
		
		/// <summary>Gets or sets the <c>WpDocumentId</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public Guid? WpDocumentId {
			get { return Get(ref _wpDocumentId, "WpDocumentId"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _wpDocumentId, value, "WpDocumentId"); }
		}
		
		/// <summary>Gets or sets the <c>WpDefaultDocumentId</c> value.</summary>
		[System.Diagnostics.DebuggerNonUserCode]
		public Guid WpDefaultDocumentId {
			get { return Get(ref _wpDefaultDocumentId, "WpDefaultDocumentId"); }
			[System.Diagnostics.DebuggerNonUserCode]
			set { Set(ref _wpDefaultDocumentId, value, "WpDefaultDocumentId"); }
		}
	}
}
