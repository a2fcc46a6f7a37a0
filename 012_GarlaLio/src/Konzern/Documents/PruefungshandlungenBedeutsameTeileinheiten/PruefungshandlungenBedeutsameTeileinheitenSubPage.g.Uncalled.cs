// A repeat, kept out of the build (by the *.Uncalled.cs glob): the members the markup compiler generates from
// PruefungshandlungenBedeutsameTeileinheitenSubPage.xaml, moved here verbatim from the .xaml.cs (as GrundsatzfragenPage.g.cs stays out).
namespace GarlaLio.Konzern.Documents.PruefungshandlungenBedeutsameTeileinheiten
{
    public partial class PruefungshandlungenBedeutsameTeileinheitenSubPage
    {
        /// <summary>
        /// Each field is assigned only in Connect, when LoadComponent reaches the element with the
        /// matching connection ID. Until InitializeComponent has run, every field is null.
        /// </summary>
        internal System.Windows.Controls.DockPanel MainDockPanel;
        internal System.Windows.Controls.Grid ContentGrid;
        internal System.Windows.Controls.TextBlock AuditorNameText;
        internal System.Windows.Controls.RichTextBox NotesRichTextBox;
        internal MinoTia.SynGroupBox SelectionGroupBox;
        internal System.Windows.Controls.TextBlock HeaderTextBlock;
        internal System.Windows.Controls.TextBlock DescriptionTextBlock;
        internal System.Windows.Controls.TextBlock HintTextBlock;
        internal GarlaLio.Konzern.Helpers.ComponentAuditorSelector AuditorSelector;
        internal MinoTia.SynRadioCheckBox PrimaryOptionCheckBox;
        internal MinoTia.SynRadioCheckBox SecondaryOptionCheckBox;
        internal MinoTia.SynRadioCheckBox TertiaryOptionCheckBox;
        internal MinoTia.SynRadioCheckBox QuaternaryOptionCheckBox;
        internal System.Windows.Controls.StackPanel OptionsStackPanel;
        internal GarlaLio.Documents.Helpers.DummyErgebnis ResultPlaceholder;
        internal MinoTia.SynGroupBox DetailsGroupBox;
        internal MinoTia.SynRadioCheckBox AltOptionCheckBox;
        internal MinoTia.SynRadioCheckBox ExtraOptionCheckBox;
        /// <summary>
        /// This is a MinoTia.SynRichTextBox, while NotesRichTextBox is a plain WPF RichTextBox.
        /// Code written against one of them need not work with the other.
        /// </summary>
        internal MinoTia.SynRichTextBox JustificationRichTextBox;
        internal GarlaLio.Documents.Helpers.UsedHoursInput UsedHoursInputControl;
        internal GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature SignatureControl;

        /// <summary>
        /// InitializeComponent sets this before LoadComponent, not after. A repeated or re-entrant
        /// call therefore returns at once instead of parsing the markup a second time. The flag
        /// stays true even if the load throws.
        /// </summary>
        private bool _contentLoaded;

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/WpSoft;component/konzern/documents/pruefungshandlungenbedeutsameteileinheiten/pr" +
                    "uefungshandlungenbedeutsameteileinheitensubpage.xaml", System.UriKind.Relative);
            
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// This binds a handler by its method name to this instance. Renaming a handler method
        /// without renaming it in the markup makes Delegate.CreateDelegate throw ArgumentException
        /// while loading.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate CreateEventDelegate(System.Type delegateType, string handler)
        {
            // The named method must exist on this class with a signature that fits delegateType,
            // or CreateDelegate throws.
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        /// <summary>
        /// LoadComponent calls this once for each element that carries a connection ID, passing the
        /// created element as target. The IDs and the casts must match the markup. If an element's
        /// type differs from the cast, an InvalidCastException is thrown during the load.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.11.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void IComponentConnector.Connect(int connectionId, object target)
        {
            // Every listed ID returns at once, so only an ID outside 1 to 21 falls through the
            // switch.
            switch (connectionId)
            {
            case 1:
            this.MainDockPanel = ((System.Windows.Controls.DockPanel)(target));
            return;
            case 2:
            this.ContentGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.AuditorNameText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 4:
            this.NotesRichTextBox = ((System.Windows.Controls.RichTextBox)(target));
            return;
            case 5:
            this.SelectionGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 6:
            this.HeaderTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 7:
            this.DescriptionTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.HintTextBlock = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 9:
            this.AuditorSelector = ((GarlaLio.Konzern.Helpers.ComponentAuditorSelector)(target));
            return;
            case 10:
            this.PrimaryOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 11:
            this.SecondaryOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 12:
            this.TertiaryOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 13:
            this.QuaternaryOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 14:
            this.OptionsStackPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 15:
            this.ResultPlaceholder = ((GarlaLio.Documents.Helpers.DummyErgebnis)(target));
            return;
            case 16:
            this.DetailsGroupBox = ((MinoTia.SynGroupBox)(target));
            return;
            case 17:
            this.AltOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 18:
            this.ExtraOptionCheckBox = ((MinoTia.SynRadioCheckBox)(target));
            return;
            case 19:
            this.JustificationRichTextBox = ((MinoTia.SynRichTextBox)(target));
            return;
            case 20:
            this.UsedHoursInputControl = ((GarlaLio.Documents.Helpers.UsedHoursInput)(target));
            return;
            case 21:
            this.SignatureControl = ((GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature)(target));
            return;
            }
            // This is reached only for an ID that matches no case above.
            this._contentLoaded = true;
        }
    }
}
