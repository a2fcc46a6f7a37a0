using GarlaLio.Models.Entities;

namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Columns every table of the transferred databases has: the row id, the id a preset row is
    /// known by, and the two log dates.
    /// </summary>
    public static class CommonDbColumns
    {
        public const string ID = "ID";
        public const string ID_CDS_ID = "ID_CDS_ID";
        public const string LOG_DATE_ADDED = "LOG_DATE_ADDED";
        public const string LOG_DATE_MODIFIED = "LOG_DATE_MODIFIED";
    }

    /// <summary>
    /// Columns of the document table that the transfer copies for the preset documents.
    /// </summary>
    public static class WpDocumentDbColumns
    {
        public const string DOCUMENT_DATA = "DOCUMENT_DATA";
        public const string APPCARDTYPE_ID = "APPCARDTYPE_ID";
        public const string APP_SORT = "APP_SORT";
        public const string APP_TEMPLATE = "APP_TEMPLATE";
        public const string APPCODETEMPLATE = "APPCODETEMPLATE";
        public const string APPFORMCSID = "APPFORMCSID";
        public const string APPSYSTEMID = "APPSYSTEMID";
        /// <summary>
        /// The system id a preset document gets: its preset guid.
        /// </summary>
        public const string APPSYSTEMID_FORMAT = "{0}";
    }

    /// <summary>
    /// The mapping a document takes in the accounting import (WpDocument.Mapping), under the names
    /// of the import tabs; the values are those of MappingSchema.
    /// </summary>
    public static class DocMappings
    {
        public const int BilanzAktiv = MappingSchema.BilanzAktiv;
        public const int BilanzPassiv = MappingSchema.BilanzPassiv;
        public const int GuV = MappingSchema.GuV;
        public const int Debitoren = MappingSchema.Debitor;
        public const int Kreditoren = MappingSchema.Kreditor;
        public const int NotAssigned = MappingSchema.NotAssigned;
        public const int DavonVermerke = MappingSchema.DavonVermerke;
    }
}
