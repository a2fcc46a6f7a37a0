using System;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities {

    /// <summary>
    /// Represents an entry in the DocumentSessions table in the database
    /// </summary>
    [LinqToDB.Mapping.Table(Schema = "dbo", Name = "DocumentSessions")]
    public class DocumentSession : Entity {

        private string _userIdentity;

        private DateTime _lastAccess;

        /// <summary>
        /// Null means the document has never been saved to the database, so the session is linked
        /// to no stored document.
        /// </summary>
        private Guid? _wpDocumentId;

        private int _processId;

        public DocumentSession() {
        }

        /// <summary>
        /// Session Id
        /// </summary>
        [NotNull, PrimaryKey]
        public override Guid Id {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        /// <summary>
        /// Identity of the user, that has opened the word document
        /// </summary>
        [NotNull, Column]
        public string UserIdentity {
            get { return _userIdentity; }
            set { SetProperty(ref _userIdentity, value); }
        }

        /// <summary>
        /// Timestamp of the last modification
        /// </summary>
        [NotNull, Column]
        public DateTime LastAccess {
            // Holds the time the session was last used, so a session whose time is old can be
            // recognised as no longer active.
            get { return _lastAccess; }
            set { SetProperty(ref _lastAccess, value); }
        }


        /// <summary>
        /// Is the id of Document linked to this session (one of the AI templates, if this is null the word document has never been saved to the database and does not need any constraint)
        /// </summary>
        [Nullable, Column]
        public Guid? WpDocumentId {
            get { return _wpDocumentId; }
            set { SetProperty(ref _wpDocumentId, value); }
        }

        /// <summary>
        /// Id of the process, the word document is opened with
        /// </summary>
        [NotNull, Column]
        public int ProcessId {
            get { return _processId; }
            set { SetProperty(ref _processId, value); }
        }
    }
}
