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
    // Kept out of the build: nothing calls this member; it reads FolderName and Title from the page's
    // DataContext, which is a plain object on WpBasicPage (no such members exist there).
    public partial class DocumentVersion
    {
        public partial class SingleDocumentContainer
        {
            /// <summary>
            /// Unlike IsSameDocument, this ignores ContextId and compares only folder and title
            /// with the page's data context.
            /// </summary>
            public bool IsSamePage(GarlaLio.Documents.WpBasicPage page)
            {
                if (page != null)
                {
                    return ((this.FolderName == page.DataContext.FolderName) && (this.Title == page.DataContext.Title));
                }

                return false;
            }
        }
    }
}
