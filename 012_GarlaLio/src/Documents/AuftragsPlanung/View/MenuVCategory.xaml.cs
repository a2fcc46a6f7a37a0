using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GarlaLio.Documents.AuftragsPlanung.View {
    public class MenuVCategory : UserControl, IComponentConnector {

        private bool _contentLoaded;

        public MenuVCategory() {
            InitializeComponent();
        }

        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocator = new Uri("/GarlaLio;component/documents/auftragsplanung/view/menuvcategory.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target) {
            this._contentLoaded = true;
        }
    }
}
