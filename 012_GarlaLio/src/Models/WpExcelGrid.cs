using System;
using System.Diagnostics;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;
using System.CodeDom.Compiler;
using System.ComponentModel;

namespace GarlaLio.Models
{
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    [Serializable]
    [DataObject]
    [Table(IdentityMethod = IdentityMethod.GuidComb)]
    public class WpExcelGrid : Entity<Guid>
    {
        #region abfrage-navigationstuff

        /// <summary>
        /// One entity has many of this type of entity.
        /// </summary>
        [ReverseAssociation("WpExcelGrid")]
        private readonly EntityCollection<WpExcelCell> _wpExcelCells = new EntityCollection<WpExcelCell>();

        [DebuggerNonUserCode]
        public EntityCollection<WpExcelCell> WpExcelCells
        {
            get { return Get(_wpExcelCells); }
        }
        /// <summary>
        /// Many instances of this type of entity are related to one instance of another type of entity.
        /// </summary>
        [ReverseAssociation("WpExcelGrids")]
        private readonly EntityHolder<WpDocument> _wpDocument = new EntityHolder<WpDocument>();

        [DebuggerNonUserCode]
        public WpDocument WpDocument
        {
            get { return Get(_wpDocument); }
            set { Set(_wpDocument, value); }
        }
        #endregion abfrage-navigationstuff

        #region properties

        /// <summary>The value of the PersistenceId field.</summary>
        [DebuggerNonUserCode]
        public string PersistenceId
        {
            get { return Get(ref _persistenceId, "PersistenceId"); }
            set { Set(ref _persistenceId, value, "PersistenceId"); }
        }
        [ValidateLength(0, 250)]
        private string _persistenceId;

        /// <summary>Identifies the <see cref="PersistenceId"/> property.</summary>
        public const string PersistenceIdField = "PersistenceId";


        /// <summary>The value of the NeedsConfirmation field.</summary>
        [DebuggerNonUserCode]
        public bool NeedsConfirmation
        {
            get { return Get(ref _needsConfirmation, "NeedsConfirmation"); }
            set { Set(ref _needsConfirmation, value, "NeedsConfirmation"); }
        }
        private bool _needsConfirmation;

        /// <summary>Identifies the <see cref="NeedsConfirmation"/> property.</summary>
        public const string NeedsConfirmationField = "NeedsConfirmation";


        /// <summary>The value of the WpDocumentId field.</summary>
        [DebuggerNonUserCode]
        public Guid WpDocumentId
        {
            get { return Get(ref _wpDocumentId, "WpDocumentId"); }
            set { Set(ref _wpDocumentId, value, "WpDocumentId"); }
        }
        [Dependent(ValidatePresence = false)]
        private Guid _wpDocumentId;

        /// <summary>Identifies the <see cref="WpDocumentId"/> property.</summary>
        public const string WpDocumentIdField = "WpDocumentId";

        #endregion properties
    }
}
