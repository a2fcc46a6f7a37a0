/*
 * Maps one row of dbo.WpDefaultFolders, storing each column through SetProperty of the Entity base
 * class, and adds three members that carry no Column attribute. GetFullSpecifiedFolderName builds
 * a display name from a folder name and a prefix picked from the three BelongsTo flags. It can
 * take that name from a WpFolder passed in instead of this row. IsIsaFolder tests Id against four
 * constants of WpDefaultFolderGuid. WpFolders holds a collection of WpFolder objects in a plain
 * property.
 */
using System;
using System.Collections.ObjectModel;
using LinqToDB.Mapping;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Interface;
using GarlaLio.Interface.Constants;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "WpDefaultFolders")]
    public partial class WpDefaultFolder : Entity
    {
        private string _folderName;
        private int? _position;
        private string _folderNumbering;
        private bool _belongsToDauerakte;
        private bool _belongsToHauptakte;
        private bool _belongsToArbeitspapiere;
        private bool _hasChangeableFolderName;
        private Guid? _parentDefaultFolderId;
        private Guid? _WpDefaultDocumentId;
        private string _comment;
        private bool _hasContextId;

        public WpDefaultFolder()
        {
        }

        [PrimaryKey]
        [NotNull]
        public override Guid Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        [Nullable]
        [Column]
        public string FolderName
        {
            get => _folderName;
            set => SetProperty(ref _folderName, value);
        }

        [Column]
        [Nullable]
        public int? Position
        {
            get => _position;
            set => SetProperty(ref _position, value);
        }

        [Nullable]
        [Column]
        public string FolderNumbering
        {
            get => _folderNumbering;
            set => SetProperty(ref _folderNumbering, value);
        }

        [NotNull]
        [Column]
        public bool BelongsToDauerakte
        {
            get => _belongsToDauerakte;
            set => SetProperty(ref _belongsToDauerakte, value);
        }

        [Column]
        [NotNull]
        public bool BelongsToHauptakte
        {
            get => _belongsToHauptakte;
            set => SetProperty(ref _belongsToHauptakte, value);
        }

        [Column]
        [NotNull]
        public bool BelongsToArbeitspapiere
        {
            get => _belongsToArbeitspapiere;
            set => SetProperty(ref _belongsToArbeitspapiere, value);
        }

        [NotNull]
        [Column]
        public bool HasChangeableFolderName
        {
            get => _hasChangeableFolderName;
            set => SetProperty(ref _hasChangeableFolderName, value);
        }

        [Nullable]
        [Column]
        public Guid? ParentDefaultFolderId
        {
            get => _parentDefaultFolderId;
            set => SetProperty(ref _parentDefaultFolderId, value);
        }

        [Column]
        [Nullable]
        public Guid? WpDefaultDocumentId
        {
            get => _WpDefaultDocumentId;
            set => SetProperty(ref _WpDefaultDocumentId, value);
        }

        [Nullable]
        [Column]
        public string Comment
        {
            get => _comment;
            set => SetProperty(ref _comment, value);
        }

        [NotNull]
        [Column]
        public bool HasContextId
        {
            get => _hasContextId;
            set => SetProperty(ref _hasContextId, value);
        }

        /// <summary>
        /// Starts as an empty collection, so WpFolders is non-null until a caller assigns something
        /// else.
        /// </summary>
        private ObservableCollection<WpFolder> _wpFolders = new ObservableCollection<WpFolder>();

        public string GetFullSpecifiedFolderName(WpFolder folder)
        {
            var typeOfNumbering = string.Empty;

            // A non-null folder argument overrides this default folder's own FolderName. With
            // null, the row's FolderName is used, which may itself be null because the column is
            // nullable.
            var specifiedFolderName = FolderName;
            if (folder != null)
            {
                specifiedFolderName = folder.FolderName;
            }

            // Only the first true flag counts, checked in the order Dauerakte, Arbeitspapiere,
            // Hauptakte. This is not the order in which the fields are declared. A folder with
            // both BelongsToDauerakte and BelongsToArbeitspapiere set therefore gets " BWA". With
            // no flag set, typeOfNumbering stays the empty string.
            if (this.BelongsToDauerakte)
            {
                typeOfNumbering = " BWA";
            }
            else if (this.BelongsToArbeitspapiere)
            {
                typeOfNumbering = " BuHa";
            }
            else if (this.BelongsToHauptakte)
            {
                typeOfNumbering = " Muster";
            }

            // The prefix, a single space and the chosen name are passed to
            // StringExtensions.ConcatenateStringsWith in that order. How they are joined is
            // decided there, not here.
            return StringExtensions.ConcatenateStringsWith(
                typeOfNumbering, " ", specifiedFolderName);
        }

        /// <summary>
        /// True when Id equals any of the four listed WpDefaultFolderGuid constants. No column
        /// other than Id is consulted, so renaming or renumbering a folder does not change the
        /// answer.
        /// </summary>
        public bool IsIsaFolder => Id
            .Equals(WpDefaultFolderGuid.BeachtungWichtigerZiele) ||
                                   Id.Equals(WpDefaultFolderGuid
                                       .NutzungTaetigkeitSvAbschlusspruefer) ||
                                   Id
                                       .Equals(WpDefaultFolderGuid.NutzungTaetigkeitSvManagement) ||
                                   Id.Equals(WpDefaultFolderGuid.NutzungTaetigkeitDienstleister);

        /// <summary>
        /// Unlike the column properties, the setter assigns the field directly without SetProperty.
        /// It accepts any value, including null, which then replaces the initial empty collection.
        /// </summary>
        public ObservableCollection<WpFolder> WpFolders
        {
            get => _wpFolders;
            set => _wpFolders = value;
        }
    }
}
