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
	public class AccountToWpDocumentAssignment : Entity<System.Guid>, MVVM.Trees.IWpTreeItem
	{
		
		
		/// <summary>
        /// Defines the <see cref="Position" /> property.
        /// </summary>
		public const string PositionField = "Position";
		private int _position;
		
		/// <summary>
        /// Defines the <see cref="WpDocumentId" /> property.
        /// </summary>
		public const string WpDocumentIdField = "WpDocumentId";
		[Dependent(ValidatePresence=false)]
		private System.Guid _wpDocumentId;
		
		/// <summary>
        /// Defines the <see cref="AccountId" /> property.
        /// </summary>
		public const string AccountIdField = "AccountId";
		[Dependent(ValidatePresence=false)]
		private System.Guid _accountId;




        public string Name
        {
            get
            {
                return Account.CurrentYearName;
            }
        }



        public double? CurrentYearValue
        {
            get
            {
                return Account.CurrentYearValue;
            }
        }
        
        public int Number
        {
            get
            {
                return Account.AccountNumber;
            }
        }


        /// <summary>
        /// WpDocument is a join entity that references an entity through the property <see cref="WpDocument" />
        /// and contains a redundant copy of its key in the property <see cref="WpDocumentId" />.
        /// </summary>
		[ReverseAssociation("AccountWpDocuments")]
		private	readonly EntityHolder<WpDocument> _wpDocument = new EntityHolder<WpDocument>();

		[System.Diagnostics.DebuggerNonUserCode()]
		public WpDocument WpDocument
		{
			get { return this.Get(_wpDocument); } 
			set { this.Set(_wpDocument, value); }
		}
		
		/// <summary>
        /// Account is a join entity that references an entity through the property <see cref="Account" />
        /// and contains a redundant copy of its key in the property <see cref="AccountId" />.
        /// </summary>
		[ReverseAssociation("AccountWpDocuments")]
		private	readonly EntityHolder<Account> _account = new EntityHolder<Account>();

		[System.Diagnostics.DebuggerNonUserCode()]
		public Account Account
		{
			get { return this.Get(_account); } 
			set { this.Set(_account, value); }
		}
		

		/// <summary>
		/// Gets or sets the value of the Position field.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public int Position
		{
			get { return Get(ref _position, "Position"); }
			set { Set(ref _position, value, "Position"); }
		}
		
		/// <summary>
		/// Gets or sets the value of the WpDocumentId field.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Guid WpDocumentId
		{
			get { return Get(ref _wpDocumentId, "WpDocumentId"); }
			set { Set(ref _wpDocumentId, value, "WpDocumentId"); }
		}
		
		/// <summary>
		/// Gets or sets the value of the AccountId field.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		public System.Guid AccountId
		{
			get { return Get(ref _accountId, "AccountId"); }
			set { Set(ref _accountId, value, "AccountId"); }
		}


        /// <summary>
        /// For creating a copy in SaveAs
        /// </summary>
        /// <param name="_oldAssignment"></param>
        public AccountToWpDocumentAssignment(AccountToWpDocumentAssignment _oldAssignment)
        {
            this.Position = _oldAssignment.Position;
            this.WpDocumentId = _oldAssignment.WpDocumentId;
            this.AccountId = _oldAssignment.AccountId;
        }




        public AccountToWpDocumentAssignment()
		{
		}
	}
}
