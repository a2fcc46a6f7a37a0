using System;

namespace GarlaLio.DataTransfer.Structures
{
    public partial class LegacyDocumentInfo
    {
        /// <summary>
        /// Whether the legacy document is the client's logo, and the year-end it belongs to (DatentransferWindow);
        /// nothing sets them in this build.
        /// </summary>
        public bool IsLogo { get; set; }

        public Guid JahresabschlussId { get; set; }
    }
}
