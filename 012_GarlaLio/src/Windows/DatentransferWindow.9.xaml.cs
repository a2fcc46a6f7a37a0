using System;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.DataTransfer;
using GarlaLio.DataTransfer.Structures;
using GarlaLio.Models.Entities;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using System.Xml.Schema;
using DataGrid = System.Windows.Controls.DataGrid;
using Jahresabschluss = GarlaLio.Models.Entities.Jahresabschluss;
using Mandant = GarlaLio.Models.Entities.Mandant;

namespace GarlaLio.Windows
{
    /// <summary>
    ///     Interaction logic for DatentransferWindow.xaml
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public partial class DatentransferWindow : Window
    {
        #region private definitions

        private class DocumentItem
        {
            public WpDocument Document;
            public LegacyDocumentInfo LegacyInfo;

            /// <summary>
            /// True only when IsLegacy is explicitly false; a null document or a null IsLegacy both
            /// count as not flagged.
            /// </summary>
            public bool IsFlagged => Document is not null && Document.IsLegacy is not null && !(bool) Document.IsLegacy;

            /// <summary>
            /// Matches on the document's own JahresabschlussId when there is one, otherwise on the
            /// legacy info, so LegacyInfo must be set whenever Document is null.
            /// </summary>
            public bool MatchesId(Guid id)
            {
                if (Document is not null)
                {
                    return Document.JahresabschlussId == id;
                }

                return LegacyInfo.JahresabschlussId == id;
            }

            public bool IsDocumentMissing => Document is null;

            public bool IsDocumentUnset => Document is not null;
        }

        #endregion

        /// <summary>
        /// Both name and number must agree, so a client renamed in one database does not match.
        /// </summary>
        private bool IsCurrentMandant(Mandant mandant)
        {
            return string.Equals(mandant.Name, CurrentMandant.Name) && mandant.Nummer == CurrentMandant.Nummer;
        }

        /// <summary>
        /// Compares the closing date only, so the client must be matched separately.
        /// </summary>
        private bool IsSameClosingDate(Jahresabschluss jahresabschluss)
        {
            return jahresabschluss.Stichtag == CurrentJahresabschluss.Stichtag;
        }
    }
}
