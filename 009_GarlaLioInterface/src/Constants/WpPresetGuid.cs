/*
 * Identifies fixed documents by hard-coded GUIDs and classifies a nullable document id against the
 * ids in the nested WpDocument class.
 */
using System;

namespace GarlaLio.Interface.Constants;

public static class WpPresetGuid
{
    public static readonly Guid Jahresabschluss = new Guid("02bee839-4af0-45ac-af31-16d02e3c8bb6");

    public static readonly Guid Mandant = new Guid("4747468a-5dfe-4c11-a8ec-3ddad4aaa350");

    /// <summary>
    /// A null id gives false, and so does Grundsatzfragen; Jahresabschluss gives true.
    /// </summary>
    public static bool IsPresetDocument(Guid? wpDocumentId) 
        => wpDocumentId != null && wpDocumentId != WpDocument.Grundsatzfragen;

    public static bool IsGlobalDocument(Guid? wpDocumentId) 
        => wpDocumentId != null && wpDocumentId != WpDocument.Auftragsdatei;

    /// <summary>
    /// The cases use when guards because readonly Guid fields are not constants and cannot appear
    /// as case patterns.
    /// </summary>
    public static string? GetType(Guid wpDocumentId) => wpDocumentId switch
    {
        var id when id == WpDocument.Grundsatzfragen => "Grundsatzfragen",
        var id when id == WpDocument.Auftragsdatei => "Auftragsdatei",
        _ => null
    };

    public static class WpDocument
    {
        public static readonly Guid Auftragsdatei = new Guid("3d659f73-c17d-4109-91a3-ae4094a7e5b0");

        public static readonly Guid Grundsatzfragen = new Guid("f36052e1-85f6-45ed-b01d-ec61c234bbcc");

        public static readonly Guid GrundlegendeFestlegungen = new Guid("a78507a3-4bee-4ccc-a8ca-425dd9a6543f");

    }
}
