using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.MVVM.Helpers.Controls;

namespace GarlaLio.Documents.AuftragsPlanung.View {
    public class MenuVItem : UserControl, IComponentConnector {
        internal YesNoCheckBoxGroup FirstYesNoGroup;
        internal YesNoCheckBoxGroup SecondYesNoGroup;
        internal YesNoCheckBoxGroup ThirdYesNoGroup;
        internal YesNoCheckBoxGroup FourthYesNoGroup;
        private bool _contentLoaded;

        public MenuVItem() {
            InitializeComponent();
        }

        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            Uri resourceLocator = new Uri("/GarlaLio;component/documents/auftragsplanung/view/menuvitem.xaml", UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode]
        internal System.Delegate CreateHandlerDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.FirstYesNoGroup = ((YesNoCheckBoxGroup)(target));
                return;
            case 2:
                this.SecondYesNoGroup = ((YesNoCheckBoxGroup)(target));
                return;
            case 3:
                this.ThirdYesNoGroup = ((YesNoCheckBoxGroup)(target));
                return;
            case 4:
                this.FourthYesNoGroup = ((YesNoCheckBoxGroup)(target));
                return;
            default:
                this._contentLoaded = true;
                return;
            }
        }
    }
}
