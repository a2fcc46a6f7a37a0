using System;
using System.Diagnostics.CodeAnalysis;

using LinqToDB;
using LinqToDB.Mapping;

using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities
{
    [Table(Schema = "dbo", Name = "TemplateConfigs")]
    public class TemplateConfig : Entity
    {
        #region fields

        private long? _version;
        private DateTime? _versionDate;
        private int _usedDatabase;
        private string _sourceDirectory;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TemplateConfig"/> class.
        /// </summary>
        public TemplateConfig() { }

        /// <summary>
        ///  Initializes a new instance of the <see cref="TemplateConfig"/> class.
        /// </summary>
        public TemplateConfig(bool isTerminalServer)
        {
            // Stamped with local time. Version stays null here, so CanBeUsed is false until a
            // version is set. Without a terminal server, UsedDatabase keeps its default 0.
            VersionDate = DateTime.Now;
            if (isTerminalServer)
                UsedDatabase = (int)DataAccess.DataModels.Models.DatabaseType.External;
        }

        #endregion

        #region properties

        [NotNull][PrimaryKey] public override Guid Id { get => _id; set => SetProperty(ref _id, value); }

        /// <summary>
        /// Gets or sets the Version.
        /// </summary>
        [Nullable][Column] public long? Version { get => _version; set => SetProperty(ref _version, value); }

        /// <summary>
        /// Gets or sets the VersionDate.
        /// </summary>
        [Nullable][Column] public DateTime? VersionDate { get => _versionDate; set => SetProperty(ref _versionDate, value); }

        /// <summary>
        /// Gets or sets the UsedDatabase.
        /// </summary>
        [NotNull][Column] public int UsedDatabase { get => _usedDatabase; set => SetProperty(ref _usedDatabase, value); }

        /// <summary>
        /// Gets or sets the SourceDirectory.
        /// </summary>
        [Nullable][Column] public string SourceDirectory { get => _sourceDirectory; set => SetProperty(ref _sourceDirectory, value); }

        /// <summary>
        /// Needs both Version and VersionDate. The parameterless constructor leaves both null, so
        /// such an instance is unusable until they are filled.
        /// </summary>
        public bool CanBeUsed => Version != null && VersionDate != null;

        /// <summary>
        /// Marks the unsaved fallback configuration used when the database holds none.
        /// </summary>
        [NotColumn] public bool IsDefault { get; set; }

        #endregion
    }
}
