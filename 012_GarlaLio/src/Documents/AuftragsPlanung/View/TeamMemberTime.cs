using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarlaLio.Documents.AuftragsPlanung.View {

    public class TeamMemberTime : TextBox, System.Windows.Markup.IComponentConnector {
        public TeamMemberTime() {
            InitializeComponent();
        }

        void TextBlock_LostFocus(object sender, RoutedEventArgs e) {
            UpdateText(sender);
        }

        void TextBlock_KeyUp(object sender, KeyEventArgs e) {
            if (e != null) {
                if (e.Key == (Key.Enter)) {
                    UpdateText(sender);
                }
            }
        }

        void UpdateText(object sender) {
            TextBox txtControl = sender as TextBox;
            if (txtControl != null) {
                var _bindingExpression = txtControl.GetBindingExpression(TextBox.TextProperty);
                if (_bindingExpression != null) {
                    _bindingExpression.UpdateSource();
                }
            }

        }
        bool _contentLoaded;
        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/GarlaLio;component/documents/auftragsplanung/view/teammembertime.xaml", System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [GeneratedCode("PresentationBuildTasks", "9.0.11.0")]
        [DebuggerNonUserCode()]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            if (connectionId == 1) {
                ((TeamMemberTime)(target)).LostFocus += new System.Windows.RoutedEventHandler(this.TextBlock_LostFocus);
                ((TeamMemberTime)(target)).KeyUp += new System.Windows.Input.KeyEventHandler(this.TextBlock_KeyUp);
                return;
            }
            this._contentLoaded = true;
        }
    }
}
