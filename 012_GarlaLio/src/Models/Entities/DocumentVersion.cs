/*
 * Maps a row of dbo.DocumentVersions through LinqToDB attributes, and each column setter goes
 * through SetProperty. It also defines the nested containers whose compressed form is stored in
 * the XmlDocument column. GetUnpacked turns the stored bytes into a MultiDocumentContainer and
 * SetPacked writes one back, so callers unpack, edit and then pack again. UpdateDocData merges the
 * documents of one unpacked container into another, matching them with
 * SingleDocumentContainer.IsSameDocument, and then re-points the active index. ParentId and the
 * Parent association link a version to another row by Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;
using System.Data.OleDb;
using System.Xml;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;
using GarlaLio.Helpers.IO;
using GarlaLio.Documents;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "DocumentVersions")]
    public partial class DocumentVersion : Entity
    {
        public DocumentVersion()
        {
            // Every instance built through this constructor starts in the New state.
            EntityState = EntityState.New;
        }

        /// <summary>
        /// Key/value pair with public setters and a parameterless constructor, used as the element
        /// type of PrintOptionsExtraParams.
        /// </summary>
        public class StringKeyVal
        {
            public StringKeyVal()
            {

            }

            public string Key { get; set; }
            public string Val { get; set; }
        }

        public partial class SingleDocumentContainer
        {
            public SingleDocumentContainer()
            {

            }

            public string XmlString { get; set; }
            public string Title { get; set; }
            public string FolderName { get; set; }
            public string FullClassName { get; set; }
            public string ContextId { get; set; }
            public bool HasMvvmWrapper { get; set; }
            public bool IsSubPage { get; set; }
            public List<StringKeyVal> PrintOptionsExtraParams { get; set; }
            public byte[] Reserved { get; set; }

            /// <summary>
            /// Two containers count as the same document only when FolderName, Title and ContextId
            /// all match by ordinal string equality, with two nulls counting as equal; a null other
            /// gives false. XmlString, the flags and the extra params are not compared, so a
            /// changed document still matches its older copy.
            /// </summary>
            public bool IsSameDocument(GarlaLio.Models.Entities.DocumentVersion.SingleDocumentContainer other)
            {
                if (other != null)
                {
                    if (this.FolderName == other.FolderName)
                    {
                        if (this.Title == other.Title)
                        {
                            return (this.ContextId == other.ContextId);
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Bundle of documents plus the active one, where ActiveDocumentIndex is a position in
        /// Documents.
        /// </summary>
        public class MultiDocumentContainer
        {
            public MultiDocumentContainer()
            {

            }

            public byte[] ImageBytes { get; set; }
            public int ActiveDocumentIndex { get; set; }
            public List<SingleDocumentContainer> Documents { get; set; }
            public byte[] Reserved { get; set; }
        }

        
        [PrimaryKey, NotNull]
        public override Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                SetProperty(ref _id, value);
            }
        }

        private string _UserName;

        [NotNull, Column]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                bool retvalue = SetProperty(ref _UserName, value);
            }
        }

        private Guid _WpDocumentId;

        [Column, NotNull]
        public Guid WpDocumentId
        {
            get
            {
                return _WpDocumentId;
            }
            set
            {
                bool retvalue = SetProperty(ref _WpDocumentId, value);
            }
        }

        private Guid _WpDefaultDocumentId;

        [NotNull, Column]
        public Guid WpDefaultDocumentId
        {
            get
            {
                return _WpDefaultDocumentId;
            }
            set
            {
                bool retvalue = SetProperty(ref _WpDefaultDocumentId, value);
            }
        }

        private string _DocumentName;

        [NotNull, Column]
        public string DocumentName
        {
            get
            {
                return _DocumentName;
            }
            set
            {
                bool retvalue = SetProperty(ref _DocumentName, value);
            }
        }

        private byte[] _Comment;

        [Column, Nullable]
        public byte[] Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                bool retvalue = SetProperty(ref _Comment, value);
            }
        }

        /// <summary>
        /// Exposes Comment as a list. The getter builds a new list on each call, so editing that
        /// list leaves Comment unchanged until the list is assigned back. The setter stores a fresh
        /// array through the Comment setter, and null stays null both ways.
        /// </summary>
        public List<byte> CommentAsByteList
        {
            get
            {
                if (this.Comment == null)
                    return null;

                return this.Comment.ToList();
            }
            set
            {
                if (value == null)
                {
                    this.Comment = null;
                    return;
                }

                byte[] asbytearr = value.ToArray();

                this.Comment = asbytearr;
            }
        }


        /// <summary>
        /// Holds the packed MultiDocumentContainer written by SetPacked and read by GetUnpacked.
        /// </summary>
        private byte[] _XmlDocument;

        [Nullable, Column]
        public byte[] XmlDocument
        {
            get
            {
                return _XmlDocument;
            }
            set
            {
                bool retvalue = SetProperty(ref _XmlDocument, value);
            }
        }

        private DateTime _UpdatedOn;

        [Column, NotNull]
        public DateTime UpdatedOn
        {
            get
            {
                return _UpdatedOn;
            }
            set
            {
              
                bool retvalue = SetProperty(ref _UpdatedOn, value);
            }
        }

        private Guid _JahresabschlussId;

        [Column, NotNull]
        public Guid JahresabschlussId
        {
            get
            {
                return _JahresabschlussId;
            }
            set
            {
                bool retvalue = SetProperty(ref _JahresabschlussId, value);
            }
        }


        private Guid? _ParentId;

        [Column, Nullable]
        public Guid? ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                bool retvalue = SetProperty(ref _ParentId, value);
            }
        }

        private DocumentVersion _Parent;

        /// <summary>
        /// Association resolved from ParentId to the Id of another DocumentVersion row; its setter
        /// only stores the field and does not go through SetProperty like the column properties do.
        /// </summary>
        [Association(ThisKey = "ParentId", OtherKey = "Id")]
        public DocumentVersion Parent
        {
            get
            {
                return _Parent;
            }
            set
            {
                _Parent = value;
            }
        }


        /// <summary>
        /// Merges otherUnpacked into targetUnpacked in place. Each document of other replaces the
        /// target entry that IsSameDocument matches, keeping that position, or is appended when
        /// nothing matches; target documents that are absent from other stay. Example: target [A,
        /// B], other [B2, C] with B2 matching B and other's active index 0. B2 replaces B at 1 and
        /// C is appended, giving [A, B2, C], so the active index becomes 1.
        /// </summary>
        public static void UpdateDocData(GarlaLio.Models.Entities.DocumentVersion.MultiDocumentContainer targetUnpacked, GarlaLio.Models.Entities.DocumentVersion.MultiDocumentContainer otherUnpacked)
        {
            // A target with no list gets an empty one, so every document of other is appended.
            if (targetUnpacked.Documents == null)
                targetUnpacked.Documents = new List<SingleDocumentContainer>();

            SingleDocumentContainer new_container_replacement_for_new;
            int index_of_new;
            for (int ixForOtherDocs = 0; ixForOtherDocs < otherUnpacked.Documents.Count; ixForOtherDocs++)
            {
                SingleDocumentContainer sdcOtherAtIndex = otherUnpacked.Documents[ixForOtherDocs];
                // Only the first match is taken, so a second target entry with the same identity
                // is left as it is.
                SingleDocumentContainer current_container_in_on_unpacked = targetUnpacked.Documents.FirstOrDefault(n => n.IsSameDocument(sdcOtherAtIndex));

                if (current_container_in_on_unpacked != null)
                {
                    int target_index_of_container = targetUnpacked.Documents.IndexOf(current_container_in_on_unpacked);

                    // The container object from other is placed into target, so the IndexOf lookup
                    // below can find that same object.
                    targetUnpacked.Documents[target_index_of_container] = sdcOtherAtIndex;
                }
                else
                {
                    new_container_replacement_for_new = sdcOtherAtIndex;
                    targetUnpacked.Documents.Add(new_container_replacement_for_new);
                }
            }

            // The active document of other is looked up in the merged target list, and its
            // position there becomes target's active index; other's ActiveDocumentIndex must be a
            // valid position in its Documents list.
            new_container_replacement_for_new = otherUnpacked.Documents[otherUnpacked.ActiveDocumentIndex];
            index_of_new = targetUnpacked.Documents.IndexOf(new_container_replacement_for_new);
            targetUnpacked.ActiveDocumentIndex = index_of_new;
        }

        /// <summary>
        /// Decodes XmlDocument with Compression.DecompressObject into a container; edits to that
        /// container are stored only after passing it to SetPacked.
        /// </summary>
        public GarlaLio.Models.Entities.DocumentVersion.MultiDocumentContainer GetUnpacked()
        {
            GarlaLio.Models.Entities.DocumentVersion.MultiDocumentContainer retval = Compression.DecompressObject<GarlaLio.Models.Entities.DocumentVersion.MultiDocumentContainer>(this.XmlDocument);

            return retval;
        }

        /// <summary>
        /// Replaces XmlDocument with the compressed form of container, going through the
        /// XmlDocument setter and so through SetProperty.
        /// </summary>
        public void SetPacked(GarlaLio.Models.Entities.DocumentVersion.MultiDocumentContainer container)
        {
            this.XmlDocument = Compression.CompressObject(container);
        }
       
    }
}
