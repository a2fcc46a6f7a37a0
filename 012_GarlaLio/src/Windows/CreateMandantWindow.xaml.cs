/*
 * Runs a WPF dialog that collects a Mandant's name and fiscal-year end, or shows a Mandant passed
 * in, and on save creates a Jahresabschluss for it through MandantFactory. Both constructors make
 * the Mandant held in _tmMandant the DataContext of the window. Save_Click checks both inputs,
 * sets the number and mode flag, then stores the Mandant and the new Jahresabschluss in
 * SelectedMandant and SelectedJahresabschluss for the caller to read once the dialog returns true.
 * SetReadonlyInput locks or unlocks both inputs.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;
using MinoTia;

#endregion // Using Directives

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für CreateMandantWindow.xaml
    /// </summary>
    public partial class CreateMandantWindow : Window
    {

        #region private Attribute -------------------------------------------------------------------------------

        private Mandant _selectedMandant;
        private Jahresabschluss _SelectedJahresabschluss;
        /// <summary>
        /// Mandant bound as DataContext; with the second constructor this is the caller's own
        /// object, so changes made on save appear in it.
        /// </summary>
        private Mandant _tmMandant;
        private List<string> _UstIDs = new List<string>();

        #endregion //Private Attribute



        #region Öffentliche Eigenschaften ----------------------------------------------------------------------

        public Mandant SelectedMandant {
            get => _selectedMandant;
            set => _selectedMandant = value;
        }

        public Jahresabschluss SelectedJahresabschluss {
            get => _SelectedJahresabschluss;
            set => _SelectedJahresabschluss = value;
        }

        #endregion // Öffentliche Eigenschaften




        #region Konstruktor -------------------------------------------------------------------------------------

        public CreateMandantWindow()
        {
            InitializeComponent();

            _tmMandant = new Mandant();
            DataContext = _tmMandant;
        }


        public CreateMandantWindow(Mandant mandant)
        {
            InitializeComponent();
            
            _tmMandant = mandant;
            DataContext = _tmMandant;
        }

        #endregion //Konstruktoren



        #region Event-Handler ------------------------------------------------------------------------------------
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            // The box's result is not read, so OK and Cancel both just return and leave the dialog
            // open.
            if (nameTextBox.Text == string.Empty)
            {
                MinoTia.SynMessageBoxResult result = SynMessageBox.Show("Die MiF-Kennzahl fehlt! (Oder bitte das RZ einstellen.)",
                    "Speichern von Mandant",
                    SynMessageBoxButton.OKCancel,
                    SynMessageBoxIcons.Exclamation);
                return;

            }
            if(yearEndDatePicker.SelectedDate == null)
            {
                MinoTia.SynMessageBoxResult result = SynMessageBox.Show(LanguageResources.CreateMandantWindow_Save_Click_Das_Ende_des_Geschaeftjahrs_fuer_ + _tmMandant.MandantName + LanguageResources.CreateMandantWindow_Save_Click__wird_nicht_angezeigt_,
                    "Speichern von Mandant",
                    SynMessageBoxButton.OKCancel,
                    SynMessageBoxIcons.Exclamation);
                return;
            
            }

            // The number is always set to "0", replacing any value an existing Mandant brought in.
            _tmMandant.MandantNo = "0";
            // A client belongs to the mode it is created in; the client lists show only those of the active mode.
            _tmMandant.IsKonzern = WpSingleton.Instance.IsKonzernModusActive;

            // SelectedDate.Value cannot throw here because the null case returned above.
            Jahresabschluss jahresabschluss = MandantFactory.CreateJahresabschluss(_tmMandant, yearEndDatePicker.SelectedDate.Value, false, false);
            // On a null result the Selected properties keep their earlier values (null on a new
            // dialog) while DialogResult still becomes true, so callers must check them.
            if (jahresabschluss != null)
            {
                _selectedMandant = _tmMandant;
                _SelectedJahresabschluss = jahresabschluss;
            }
            DialogResult = true;

            this.Close();
        }

        #endregion // Event-Handler







        #region Methoden ----------------------------------------------------------------------------------------
        public void SetReadonlyInput(bool isReadonly)
        {
            nameTextBox.IsReadOnly = isReadonly;
            // The two inputs are locked differently: the text box stays enabled but read-only,
            // while the date picker is disabled.
            yearEndDatePicker.IsEnabled = isReadonly == false;
        }

        #endregion //Methoden

    }
}
