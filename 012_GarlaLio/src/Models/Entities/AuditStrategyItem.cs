using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using GarlaLio.DataAccess.DataModels.Utils;
using System.IO;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities {
    [LinqToDB.Mapping.Table( Schema = "dbo", Name = "AuditStrategyItems" )]
    public partial class AuditStrategyItem : Entity {
        
        private bool _isWesentlichJa;
        
        private bool _isWesentlichNein;
        
        private bool _isSonstigeRisikenJa;
        
        private bool _isSonstigeRisikenNein;

        private byte[] _zusatzHinweise1;
        
        private bool _isIKSJa;
        
        private bool _isIKSNein;
        
        private bool _isEinzelfallJa;
        
        private bool _isEinzelfallNein;

        private byte[] _zusatzHinweise2;
        
        private bool _isVorabeinschätzungJa;
        
        private bool _isVorabeinschätzungNein;
        
        private Guid _wpDefaultDocumentId;

        private Guid _jahresabschlussId;
        
        private Guid? _wpDocumentId;

        /// <summary>
        /// Public Constructor for a new Audit Strategy Item
        /// </summary>
        public AuditStrategyItem() {
            // The rich-text notes are stored as XAML of a FlowDocument, so a new item starts with
            // the bytes of an empty document rather than null, and the editor can load both notes
            // without a special case.
            var richTextBox = new RichTextBox();
            richTextBox.Document = new FlowDocument();
            var textRange = new TextRange(richTextBox.Document.ContentStart, richTextBox.Document.ContentEnd);
            var memoryStream = new MemoryStream();
            try {
                // The RichTextBox exists only to host the FlowDocument for this save; the bytes
                // are XAML, so a reader must load them with DataFormats.Xaml as well.
                textRange.Save(memoryStream, DataFormats.Xaml, true);

                // ToArray returns a separate copy on each call, so the two notes never share one
                // array and editing one leaves the other unchanged.
                ZusatzHinweise1 = memoryStream.ToArray();
                ZusatzHinweise2 = memoryStream.ToArray();

            } finally {
                if (memoryStream != null) {
                    memoryStream.Dispose();
                }
            }

            // Each question is held as a Ja/Nein pair of flags, and a new item answers every
            // question with Nein; nothing in this class keeps the two flags of a pair exclusive.
            IsWesentlichNein = true;

            IsSonstigeRisikenNein = true;
            
            IsIKSNein = true;

            IsEinzelfallNein = true;

            IsVorabeinschaetzungNein = true;

        }

        /// <summary>
        /// Id of the current item
        /// </summary>
        [NotNull, PrimaryKey]
        public override Guid Id {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        /// <summary>
        /// Low risk in general?
        /// </summary>
        [Column, NotNull]
        public bool IsWesentlichJa {
            get { return _isWesentlichJa; }
            set { SetProperty(ref _isWesentlichJa, value); }
        }

        /// <summary>
        /// Low risk in general?
        /// </summary>
        [Column, NotNull]
        public bool IsWesentlichNein {
            get { return _isWesentlichNein; }
            set { SetProperty(ref _isWesentlichNein, value); }
        }

        /// <summary>
        /// Flag if other risks are involved
        /// </summary>
        [Column, NotNull]
        public bool IsSonstigeRisikenJa {
            get { return _isSonstigeRisikenJa; }
            set { SetProperty(ref _isSonstigeRisikenJa, value); }
        }

        /// <summary>
        /// Flag if other risks are involved
        /// </summary>
        [Column, NotNull]
        public bool IsSonstigeRisikenNein {
            get { return _isSonstigeRisikenNein; }
            set { SetProperty(ref _isSonstigeRisikenNein, value); }
        }


        /// <summary>
        /// Public note in grouping / Konzernfälle
        /// </summary>
        [Column, Nullable]
        public byte[] ZusatzHinweise1 {
            get { return _zusatzHinweise1; }
            set { SetProperty(ref _zusatzHinweise1, value); }
        }

        /// <summary>
        /// IKS assumption possible?
        /// </summary>
        [Column, NotNull]
        public bool IsIKSJa {
            get { return _isIKSJa; }
            set { SetProperty(ref _isIKSJa, value); }
        }

        /// <summary>
        /// IKS assumption possible?
        /// </summary>
        [Column, NotNull]
        public bool IsIKSNein {
            get { return _isIKSNein; }
            set { SetProperty(ref _isIKSNein, value); }
        }

        /// <summary>
        /// Only individual cases assumption possible?
        /// </summary>
        [Column, NotNull]
        public bool IsEinzelfallJa {
            get { return _isEinzelfallJa; }
            set { SetProperty(ref _isEinzelfallJa, value); }
        }

        /// <summary>
        /// Only individual cases assumption possible?
        /// </summary>
        [Column, NotNull]
        public bool IsEinzelfallNein {
            get { return _isEinzelfallNein; }
            set { SetProperty(ref _isEinzelfallNein, value); }
        }
        
        /// <summary>
        /// Public note in grouping / Konzernfälle
        /// </summary>
        [Column, Nullable]
        public byte[] ZusatzHinweise2 {
            get { return _zusatzHinweise2; }
            set { SetProperty(ref _zusatzHinweise2, value); }
        }

        /// <summary>
        /// Preliminary asssessment on risks possible?
        /// </summary>
        [Column, NotNull]
        public bool IsVorabeinschaetzungJa {
            // The backing fields carry an umlaut while the property names spell it "ae"; with a
            // plain Column attribute the column name follows the property name.
            get { return _isVorabeinschätzungJa; }
            set { SetProperty(ref _isVorabeinschätzungJa, value); }
        }

        /// <summary>
        /// Preliminary asssessment on risks possible?
        /// </summary>
        [Column, NotNull]
        public bool IsVorabeinschaetzungNein {
            get { return _isVorabeinschätzungNein; }
            set { SetProperty(ref _isVorabeinschätzungNein, value); }
        }
      
        /// <summary>
        /// Document id of the word template
        /// </summary>
        [Column, NotNull]
        public Guid WpDefaultDocumentId {
            get { return _wpDefaultDocumentId; }
            set { SetProperty(ref _wpDefaultDocumentId, value); }
        }


        /// <summary>
        /// Jahresabschluss, to which the audit stratgey is linked
        /// </summary>
        [Column, NotNull]
        public Guid JahresabschlussId {
            get { return _jahresabschlussId; }
            set { SetProperty(ref _jahresabschlussId, value); }
        }

        /// <summary>
        /// Document id of the word document containing the user's changes
        /// </summary>
        [Column, Nullable]
        public Guid? WpDocumentId {
            // Unlike WpDefaultDocumentId this may be null, so an item can exist before any edited
            // document has been stored for it.
            get { return _wpDocumentId; }
            set { SetProperty(ref _wpDocumentId, value); }
        }
    }
}
