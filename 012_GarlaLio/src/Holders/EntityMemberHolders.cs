using System;
using System.Collections.Generic;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Helpers.Query;
using GarlaLio.MVVM.Trees;
using GarlaLio.Models.Entities;

namespace Holders
{
    internal sealed class DocumentAssignments
    {
        internal static List<AccountToWpDocumentAssignment> GetAssignments(WpDocument document) { return document.Assignments; }
    }

    internal sealed class DocumentPosition
    {
        internal static int GetPosition(WpDocument document) { return document.Position; }
    }

    /// <summary>
    /// The id of the document a document sits under, or null for a root document.
    /// </summary>
    internal sealed class DocumentParentId
    {
        internal static Guid? GetParentId(WpDocument document) { return document.ParentWpDocumentId; }
    }

    /// <summary>
    /// The id of the default (template) document a document was made from.
    /// </summary>
    internal sealed class DocumentDefaultId
    {
        internal static Guid? GetDefaultDocumentId(WpDocument document) { return document.WpDefaultDocumentId; }
    }

    /// <summary>
    /// The id of the annual statement a document belongs to.
    /// </summary>
    internal sealed class DocumentJahresabschlussId
    {
        internal static Guid GetJahresabschlussId(WpDocument document) { return document.JahresabschlussId; }
    }
}
