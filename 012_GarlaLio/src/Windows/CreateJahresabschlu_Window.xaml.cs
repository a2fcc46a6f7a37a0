using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Holders;
using MinoTia;
using GarlaLio.Controls;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using Mandant = GarlaLio.Models.Entities.Mandant;

namespace GarlaLio.Windows
{
    /// <summary>
    /// Interaktionslogik für CreateJahresabschlußWindow.xaml
    /// </summary>
    public partial class CreateJahresabschlussWindow : Window
    {
        private Mandant _selectedMandant;
        private Jahresabschluss _selectedJahresabschluss;
        private bool _linkPreviousJahresabschluss;
        private List<string> _yearList = new List<string>();

        /// <summary>
        /// Fills the client combo box from a short-lived database instance that is disposed in the
        /// finally block even if loading throws.
        /// </summary>
        public CreateJahresabschlussWindow()
        {
            InitializeComponent();
            // im Konstruktor de Komboboxen füllen
            WpSoftDatabase db = new WpSoftDatabase(StaticHolder86.Invoke(SingletonHolder0692.Invoke(Holder0103.GetCurrentContext())));

            // refresh mandanten
            try
            {
                ServiceHolder060.Invoke(mandantComboBox, StringPool.ReadPackedString(53407));
                mandantComboBox.ItemsSource = MandantListHolder.Invoke(db, EmbeddedData.ReadInt32(14532) != 0).ToList();
            }
            finally
            {
                if (db != null)
                {
                    db.Dispose();
                }
            }

        }

        /// <summary>
        /// Preselects the given client only when the check against the shared entity passes;
        /// otherwise the combo box stays unselected.
        /// </summary>
        public CreateJahresabschlussWindow(Mandant mandant)
            : this()
        {
            if (InstanceHolder0873.Invoke(mandant, SharedHolder0322.Entity))
            {
                SelectedItemSetter.Invoke(mandantComboBox, SingletonHolder0242.GetRequiredGuid(mandant));
            }
        }

        /// <summary>
        /// The parameter shadows the field of the same name, so the assignment has to go through
        /// this.
        /// </summary>
        public CreateJahresabschlussWindow(Mandant mandant, bool _linkPreviousJahresabschluss)
            : this(mandant)
        {
            this._linkPreviousJahresabschluss = _linkPreviousJahresabschluss;
            if (this._linkPreviousJahresabschluss)
            {
                // Linking to the previous closing applies a setting to the client combo box before
                // any dates are filled in.
                SingletonHolder0725.Invoke(mandantComboBox, EmbeddedData.ReadInt32(14536) != 0);
                // Date defaults are set only when the context supplies a balance sheet date;
                // without one, the picker is left as it is.
                DateTime? _bilanzStichDatum = Holder0974.Invoke(InstanceHolder893.Invoke(Holder0103.GetCurrentContext()));
                if (_bilanzStichDatum.HasValue)
                {
                    WpDatePicker _dpBilanzStichtag = datePicker;
                    // The balance sheet date is read again from the context before each use rather
                    // than reusing the earlier value.
                    _bilanzStichDatum = Holder0974.Invoke(InstanceHolder893.Invoke(Holder0103.GetCurrentContext()));
                    DateTime myDate = _bilanzStichDatum.Value;
                    // Both derived dates are computed from a copy of the context date passed by
                    // ref, so the context value itself is not changed.
                    ProtectedHolder105.Invoke(_dpBilanzStichtag, new DateTime?(StaticHolder1294.Invoke(ref myDate, EmbeddedData.ReadInt32(14540))));
                    Inkwell.Invoke(datePicker, Holder0974.Invoke(InstanceHolder893.Invoke(Holder0103.GetCurrentContext())));
                    WpDatePicker _dpBilanzerstellungstichtag = datePicker;
                    _bilanzStichDatum = Holder0974.Invoke(InstanceHolder893.Invoke(Holder0103.GetCurrentContext()));
                    DateTime myDate2 = _bilanzStichDatum.Value;
                    Holder3.Invoke(_dpBilanzerstellungstichtag, new DateTime?(StaticHolder1294.Invoke(ref myDate2, EmbeddedData.ReadInt32(14544))));
                }

                InstanceHolder365.Invoke(this, InstanceHolder0797.Invoke(StringPool.ReadPackedString(53412), SingletonHolder0612.Invoke(Holder0103.GetCurrentContext()), StringPool.ReadPackedString(53425)));
            }
        }

        public Mandant SelectedMandant
        {
            get
            {
                return _selectedMandant;
            }
            set
            {
                _selectedMandant = value;
            }
        }

        public Jahresabschluss SelectedJahresabschluss
        {
            get
            {
                return _selectedJahresabschluss;
            }
            set
            {
                _selectedJahresabschluss = value;
            }
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {

            // A selected index below the embedded threshold counts as no client chosen and blocks
            // confirmation.
            if (mandantComboBox.SelectedIndex < EmbeddedData.ReadInt32(14496))
            {
                InstanceHolder13715.ShowMessage(StringPool.ReadPackedString(53071), StringPool.ReadPackedString(52572), InstanceHolder03113.Invoke(), (SynMessageBoxIcons)EmbeddedData.ReadInt32(14500));
                return;
            }

            DateTime? myDate = Holder0132.Invoke(datePicker);
            // Rejects both an empty date and a date the picker itself reports as invalid.
            if (!myDate.HasValue || !SingletonHolder0893.Invoke(datePicker))
            {
                InstanceHolder13715.ShowMessage(InstanceHolder0797.Invoke(StringPool.ReadPackedString(53198), SingletonHolder0612.Invoke(Holder0103.GetCurrentContext()), StringPool.ReadPackedString(53241)), StringPool.ReadPackedString(52572), InstanceHolder03113.Invoke(), (SynMessageBoxIcons)EmbeddedData.ReadInt32(14504));
                return;
            }

            // The chosen client is written into the current context first, and the closing is then
            // created for the client read back from it.
            SelectedMandantSetter.Invoke(Holder0103.GetCurrentContext(), StaticHolder0356.Invoke(mandantComboBox) as Mandant);

            Mandant _mandant = SharedHolder0603.GetPageState(Holder0103.GetCurrentContext());


            myDate = Holder0132.Invoke(datePicker);
            Jahresabschluss _jahresabschluss = LocalVessel.Invoke(
                _mandant,
                myDate.Value,
                EmbeddedData.ReadInt32(14508) != 0,
                _linkPreviousJahresabschluss);

            // The selection properties are only filled when the check on the result passes;
            // DialogResult is true either way, so callers must test SelectedJahresabschluss.
            if (InstanceHolder0873.Invoke(null, _jahresabschluss))
            {
                SelectedMandant = SharedHolder0603.GetPageState(Holder0103.GetCurrentContext());
                SelectedJahresabschluss = _jahresabschluss;
            }

            DialogResult = true;
            Close();
        }

    }
}
