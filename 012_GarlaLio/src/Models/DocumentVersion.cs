using System;
using System.Collections.Generic;
using System.Diagnostics;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.Validation;
using System.CodeDom.Compiler;
using System.Linq;
using System.Linq.Expressions;
using GarlaLio.Documents;
using System.ComponentModel;

namespace GarlaLio.Models
{
    [GeneratedCode("LightSpeedModelGenerator", "1.0.0.0")]
    [Serializable]
    [DataObject]
    [Table(IdentityMethod = IdentityMethod.GuidComb)]
    public partial class DocumentVersion : Entity<Guid>
    {
        #region abfrage-navigationstuff

        /// <summary>
        /// One entity has many of this type of entity.
        /// </summary>
        [ReverseAssociation("Parent")]
        private readonly EntityCollection<DocumentVersion> _documentVersions = new EntityCollection<DocumentVersion>();

        [DebuggerNonUserCode]
        public EntityCollection<DocumentVersion> DocumentVersions
        {
            get { return Get(_documentVersions); }
        }
        /// <summary>
        /// Many instances of this type of entity are related to one instance of another type of entity.
        /// </summary>
        [ReverseAssociation("DocumentVersions")]
        private readonly EntityHolder<Jahresabschluss> _jahresabschluss = new EntityHolder<Jahresabschluss>();

        [DebuggerNonUserCode]
        public Jahresabschluss Jahresabschluss
        {
            get { return Get(_jahresabschluss); }
            set { Set(_jahresabschluss, value); }
        }
        /// <summary>
        /// Many instances of this type of entity are related to one instance of another type of entity.
        /// </summary>
        [ReverseAssociation("DocumentVersions")]
        private readonly EntityHolder<DocumentVersion> _parent = new EntityHolder<DocumentVersion>();

        [DebuggerNonUserCode]
        public DocumentVersion Parent
        {
            get { return Get(_parent); }
            set { Set(_parent, value); }
        }
        
        #endregion abfrage-navigationstuff
        #region properties

        /// <summary>The value of the UserName field.</summary>
        [DebuggerNonUserCode]
        public string UserName
        {
            get { return Get(ref _userName, "UserName"); }
            set { Set(ref _userName, value, "UserName"); }
        }
        [ValidateLength(0, 250)]
        private string _userName;

        /// <summary>Identifies the <see cref="UserName"/> property.</summary>
        public const string UserNameField = "UserName";


        /// <summary>The value of the WpDocumentId field.</summary>
        [DebuggerNonUserCode]
        public Guid WpDocumentId
        {
            get { return Get(ref _wpDocumentId, "WpDocumentId"); }
            set { Set(ref _wpDocumentId, value, "WpDocumentId"); }
        }
        private Guid _wpDocumentId;

        /// <summary>Identifies the <see cref="WpDocumentId"/> property.</summary>
        public const string WpDocumentIdField = "WpDocumentId";


        /// <summary>The value of the WpDefaultDocumentId field.</summary>
        [DebuggerNonUserCode]
        public Guid WpDefaultDocumentId
        {
            get { return Get(ref _wpDefaultDocumentId, "WpDefaultDocumentId"); }
            set { Set(ref _wpDefaultDocumentId, value, "WpDefaultDocumentId"); }
        }
        private Guid _wpDefaultDocumentId;

        /// <summary>Identifies the <see cref="WpDefaultDocumentId"/> property.</summary>
        public const string WpDefaultDocumentIdField = "WpDefaultDocumentId";


        /// <summary>The value of the DocumentName field.</summary>
        [DebuggerNonUserCode]
        public string DocumentName
        {
            get { return Get(ref _documentName, "DocumentName"); }
            set { Set(ref _documentName, value, "DocumentName"); }
        }
        [ValidateLength(0, 250)]
        private string _documentName;

        /// <summary>Identifies the <see cref="DocumentName"/> property.</summary>
        public const string DocumentNameField = "DocumentName";


        /// <summary>The value of the Comment field.</summary>
        [DebuggerNonUserCode]
        public byte[] Comment
        {
            get { return Get(ref _comment, "Comment"); }
            set { Set(ref _comment, value, "Comment"); }
        }
        private byte[] _comment;

        /// <summary>Identifies the <see cref="Comment"/> property.</summary>
        public const string CommentField = "Comment";


        /// <summary>The value of the XmlDocument field.</summary>
        [DebuggerNonUserCode]
        public byte[] XmlDocument
        {
            get { return Get(ref _xmlDocument, "XmlDocument"); }
            set { Set(ref _xmlDocument, value, "XmlDocument"); }
        }
        [EagerLoad(AggregateName = "WithXmlDocument")]
        private byte[] _xmlDocument;

        /// <summary>Identifies the <see cref="XmlDocument"/> property.</summary>
        public const string XmlDocumentField = "XmlDocument";



        /// <summary>The value of the JahresabschlussId field.</summary>
        [DebuggerNonUserCode]
        public Guid JahresabschlussId
        {
            get { return Get(ref _jahresabschlussId, "JahresabschlussId"); }
            set { Set(ref _jahresabschlussId, value, "JahresabschlussId"); }
        }
        private Guid _jahresabschlussId;

        /// <summary>Identifies the <see cref="JahresabschlussId"/> property.</summary>
        public const string JahresabschlussIdField = "JahresabschlussId";


        /// <summary>The value of the ParentId field.</summary>
        [DebuggerNonUserCode]
        public Guid? ParentId
        {
            get { return Get(ref _parentId, "ParentId"); }
            set { Set(ref _parentId, value, "ParentId"); }
        }
        private Guid? _parentId;

        /// <summary>Identifies the <see cref="ParentId"/> property.</summary>
        public const string ParentIdField = "ParentId";

        #endregion properties
        #region createdon updatedon
        /// <summary>The value of the UpdatedOn field.</summary>
        [DebuggerNonUserCode]
        public DateTime UpdatedOn
        {
            get { return _updatedOn; }
        }
        private readonly DateTime _updatedOn;

        /// <summary>Identifies the <see cref="UpdatedOn"/> property.</summary>
        public const string UpdatedOnField = "UpdatedOn";

        #endregion createdon updatedon

        #region helper

        public List<byte> CommentAsByteList
        {
            get
            {
                if (Comment == null)
                    return null;
                return Comment.ToList();
            }
            set
            {
                if (value == null)
                {
                    Comment = new byte[0];
                }
                else
                {
                    var val = value.ToArray();
                    Comment = val;
                }
            }
        }

        #endregion helper

        public class StringKeyVal
        {
            public string Key { get; set; }
            public string Val { get; set; }
        }

        public class SingleDocumentContainer
        {
            public string XmlString { get; set; }
            public string Title { get; set; }
            public string FolderName { get; set; }
            public string FullClassName { get; set; }
            public string ContextId { get; set; }

            public bool HasMvvmWrapper { get; set; }
            public bool IsSubPage { get; set; }

            public List<StringKeyVal> PrintOptionsExtraParams { get; set; }

            public byte[] Reserved { get; set; }



            public bool IsSameDocument(SingleDocumentContainer other)
            {
                if (other != null)
                {
                    if (String.Equals(this.XmlString, other.XmlString))
                    {
                        if (String.Equals(this.Title, other.Title))
                        {
                            if (String.Equals(this.ContextId, other.ContextId))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }

            public bool IsSamePage(WpBasicPage page)
            {
                if (page != null)
                {
                    if (String.Equals(this.XmlString, page.ToXmlStringWithoutFlowDocumentType()))
                    {
                        if (String.Equals(this.Title, page.Title))
                        {
                            if (String.Equals(this.ContextId, page.ContextId))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        public class MultiDocumentContainer
        {
            public byte[] ImageBytes { get; set; }

            public int ActiveDocumentIndex { get; set; }
            public List<SingleDocumentContainer> Documents { get; set; }

            public byte[] Reserved { get; set; }

        }

        public static void UpdateDocData(MultiDocumentContainer targetUnpacked, MultiDocumentContainer otherUnpacked)
        {
            if (targetUnpacked.Documents == null)
                targetUnpacked.Documents = new List<DocumentVersion.SingleDocumentContainer>();
            for (int i = 0; i < otherUnpacked.Documents.Count; i++)
            {
                var uv = otherUnpacked.Documents[i];
                var contained = targetUnpacked.Documents.FirstOrDefault(x => x.IsSameDocument(uv));
                if (contained != null)
                {
                    int ix = targetUnpacked.Documents.IndexOf(contained);
                    targetUnpacked.Documents[ix] = uv;
                }
                else
                {
                    targetUnpacked.Documents.Add(uv);
                }
            }
            var setid = otherUnpacked.Documents[otherUnpacked.ActiveDocumentIndex];
            var ixTarget = targetUnpacked.Documents.IndexOf(setid);
            targetUnpacked.ActiveDocumentIndex = ixTarget;
        }

        public MultiDocumentContainer GetUnpacked()
        {
            var versionsmeta = GarlaLio.Helpers.IO.Compression.DecompressObject<MultiDocumentContainer>(this.Packed);
            return versionsmeta;
        }

        public void SetPacked(MultiDocumentContainer container)
        {
            Packed = container.Compress();
        }
    }
}
