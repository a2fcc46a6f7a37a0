using System;
using System.Collections.Generic;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Helpers.Query;
using GarlaLio.MVVM.Trees;
using GarlaLio.Models.Entities;

namespace Holders
{
    internal sealed class Slot85
    {
        internal static List<AccountToWpDocumentAssignment> Invoke(WpDocument document) { return document.Assignments; }
    }

    internal sealed class FilterHolder
    {
        internal static int Invoke(WpDocument document) { return document.Position; }
        internal static int GetId(WpDocument document) { return document.Position; }
        internal static int GetPosition(WpDocument document) { return document.Position; }
    }

    /// <summary>
    /// The id of the document a document sits under, or null for a root document.
    /// </summary>
    internal sealed class DocumentGuidReader
    {
        internal static Guid? Invoke(WpDocument document) { return document.ParentWpDocumentId; }
        internal static Guid? ReadGuid(WpDocument document) { return document.ParentWpDocumentId; }
        internal static Guid? GetSourceDocumentId(WpDocument document) { return document.ParentWpDocumentId; }
        internal static Guid? GetParentGuid(WpDocument document) { return document.ParentWpDocumentId; }
        internal static Guid? GetReferenceId(WpDocument document) { return document.ParentWpDocumentId; }
    }

    /// <summary>
    /// The id of the default (template) document a document was made from.
    /// </summary>
    internal sealed class InstanceHolder1288
    {
        internal static Guid? GetDocumentGuid(WpDocument document) { return document.WpDefaultDocumentId; }
    }

    /// <summary>
    /// The annual statement a document belongs to.
    /// </summary>
    internal sealed class MailToken
    {
        internal static Guid Invoke(WpDocument document) { return document.JahresabschlussId; }
    }
}
