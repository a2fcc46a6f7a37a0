using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace GarlaLio.Documents.AuftragsPlanung.View {
    public class Category : UserControl, IComponentConnector {

        internal ContentPresenter ContentHost;
        private bool _contentLoaded;

        public Category() {
            InitializeComponent();
        }

        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocator = new Uri("/GarlaLio;component/documents/auftragsplanung/view/category.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target) {
            if (connectionId == 1) {
                this.ContentHost = ((ContentPresenter)(target));
                return;
            }
            this._contentLoaded = true;
        }
    }
}
