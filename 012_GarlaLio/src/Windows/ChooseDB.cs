using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;


namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für ChooseDB.xaml
    /// </summary>
    public partial class ChooseDB : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
        public System.Windows.Controls.ComboBoxItem DBSettingsValue
        {
            get {
                return this.dbSettingsComboBox.SelectedItem as ComboBoxItem;
                    }
        }

        public ChooseDB()
        {
            this.InitializeComponent();
            // With more than one setting the last one is preselected; this runs before the handler
            // is attached, so the preselection stores no choice.
            if (this.dbSettingsComboBox.Items.Count > 1)
                this.dbSettingsComboBox.SelectedIndex = this.dbSettingsComboBox.Items.Count - 1;
            this.dbSettingsComboBox.SelectionChanged += this.DBSettings_SelectionChanged;

        }

        private void DBSettings_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The stored number is one-based: combo index 0 stores database 1 as the template config's UsedDatabase.
            WpSingleton.Instance.CurrentTemplateConfig.UsedDatabase = dbSettingsComboBox.SelectedIndex + 1;
            // The property name passed is the translated main database label, so listeners must
            // match that text rather than a property name.
            NotifyPropertyChanged(Translate.Globals.MainDbLabel);
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
