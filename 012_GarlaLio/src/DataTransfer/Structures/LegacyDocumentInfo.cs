using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Extensions;
using GarlaLio.Models.Entities;

namespace GarlaLio.DataTransfer.Structures
{
    public partial class LegacyDocumentInfo
    {
        #region Properties

        public Guid Id { get; private set; }
        public Guid DefaultDocumentId { get; private set; }
        public string Name { get; private set; }

        public bool IsUserDefined { get; private set; }
        /// <summary>
        /// The position as shown in TELRIRIX.DBSOFT2, for aj transfers NOT from DBSOFT2 the original position.
        /// </summary>
        public int Position { get; private set; }
        public string ClassName { get; private set; }
        public string ClassNameSpace { get; private set; }
        public bool IsVisibleInMenu { get; private set; }
        public int DefaultDocumentVersion { get; private set; }
        /// <summary>
        /// Dbsoft2 documents do have a mapping where 1 defines normal documents, 2 list documents, 3 user defined documents, 4 matrix documents (externals), 5 merge documents, 7 reports (excels)
        /// </summary>
        public int Mapping { get; private set; }

        public WpDocument TargetWpDoc { get; set; }

        public Guid? TargetWpDocNewId;

        public LegacyDocumentParentInfo Parent { get; private set; }

        /// <summary>
        /// Task and virtual documents of the old layout, which CopyDocuments keeps in its list; nothing sets
        /// them in this build.
        /// </summary>
        public bool IsTaskDocument { get; set; }
        public bool IsVirtual { get; set; }
        #endregion
        #region Methods



        #endregion
    }
}
