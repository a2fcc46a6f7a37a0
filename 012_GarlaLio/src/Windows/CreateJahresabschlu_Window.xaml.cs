/*
 * Window that creates a Jahresabschluss for a Mandant chosen in a combo box and a date chosen in a
 * date picker. The constructors chain: the parameterless one fills the combo box from the
 * database, the Mandant overload preselects that Mandant, and the linking overload sets the combo
 * box's enabled state, sets the date picker's date and range from the current Jahresabschluss's
 * Stichtag, and retitles the window. Ok_Click validates both inputs, makes the chosen Mandant
 * current in the program context and builds the record through MandantFactory. It exposes the
 * results through SelectedMandant and SelectedJahresabschluss before closing with DialogResult
 * true.
 */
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
        /// <summary>
        /// Set only by the linking constructor and passed to MandantFactory.CreateJahresabschluss
        /// as its last argument in Ok_Click.
        /// </summary>
        private bool _linkPreviousJahresabschluss;
        private List<string> _yearList = new List<string>();

        public CreateJahresabschlussWindow()
        {
            InitializeComponent();
            // im Konstruktor de Komboboxen füllen
            WpSoftDatabase db = new WpSoftDatabase(ConnectionStringReader.GetConnectionString(DbContextReader.GetDbContext(ProgramContext.GetCurrentContext())));

            // refresh mandanten
            try
            {
                DisplayMemberPathSetter.SetDisplayMemberPath(mandantComboBox, StringPool.ReadPackedString(53407));
                // ToList materialises the Mandant query before the finally block disposes db, so
                // the combo box never enumerates a disposed database.
                mandantComboBox.ItemsSource = MandantQuery.AllMandants(db, EmbeddedData.ReadInt32(14532) != 0).ToList();
            }
            finally
            {
                // Dispose runs even when loading throws, so the database is released on failure
                // too.
                if (db != null)
                {
                    db.Dispose();
                }
            }

        }

        public CreateJahresabschlussWindow(Mandant mandant)
            : this()
        {
            // NullEntity.Entity stands for no Mandant, in which case nothing is preselected and
            // the combo box keeps its default selection.
            if (!object.Equals(mandant, NullEntity.Entity))
            {
                SelectedItemSetter.SelectById(mandantComboBox, EntityIdReader.GetRequiredGuid(mandant));
            }
        }

        public CreateJahresabschlussWindow(Mandant mandant, bool _linkPreviousJahresabschluss)
            : this(mandant)
        {
            this._linkPreviousJahresabschluss = _linkPreviousJahresabschluss;
            if (this._linkPreviousJahresabschluss)
            {
                ElementEnabler.SetEnabled(mandantComboBox, EmbeddedData.ReadInt32(14536) != 0);
                // If the current Jahresabschluss has no Stichtag, the date picker keeps its
                // defaults and only the enabled state and title change.
                DateTime? _bilanzStichDatum = StichtagReader.GetStichtag(CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext()));
                if (_bilanzStichDatum.HasValue)
                {
                    WpDatePicker _dpBilanzStichtag = datePicker;
                    _bilanzStichDatum = StichtagReader.GetStichtag(CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext()));
                    DateTime myDate = _bilanzStichDatum.Value;
                    // The suggested date, the earliest displayable date and the latest displayable
                    // date all derive from the current Stichtag, with the year offsets read from
                    // EmbeddedData.
                    SelectedDateSetter.SetSelectedDate(_dpBilanzStichtag, new DateTime?(YearAdder.AddYears(ref myDate, EmbeddedData.ReadInt32(14540))));
                    DisplayDateStartSetter.SetDisplayDateStart(datePicker, StichtagReader.GetStichtag(CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext())));
                    WpDatePicker _dpBilanzerstellungstichtag = datePicker;
                    _bilanzStichDatum = StichtagReader.GetStichtag(CurrentJahresabschlussReader.GetCurrentJahresabschluss(ProgramContext.GetCurrentContext()));
                    DateTime myDate2 = _bilanzStichDatum.Value;
                    DisplayDateEndSetter.SetDisplayDateEnd(_dpBilanzerstellungstichtag, new DateTime?(YearAdder.AddYears(ref myDate2, EmbeddedData.ReadInt32(14544))));
                }

                // The title has three parts, the middle one being the current mode label from the
                // program context.
                WindowTitleSetter.SetTitle(this, ThreeValueConcat.Concat(StringPool.ReadPackedString(53412), ModeLabelReader.GetCurrentModeLabel(ProgramContext.GetCurrentContext()), StringPool.ReadPackedString(53425)));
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

            // A SelectedIndex below the stored bound rejects the input: a message box is shown and
            // the window stays open for another try.
            if (mandantComboBox.SelectedIndex < EmbeddedData.ReadInt32(14496))
            {
                MessageBoxDisplay.ShowMessage(StringPool.ReadPackedString(53071), StringPool.ReadPackedString(52572), OkButtonSet.GetButtons(), (SynMessageBoxIcons)EmbeddedData.ReadInt32(14500));
                return;
            }

            DateTime? myDate = DatePickerSelectedDateReader.GetSelectedDate(datePicker);
            // A missing date and one the picker reports as invalid are both rejected, with a
            // message that includes the current mode label.
            if (!myDate.HasValue || !SelectedDateValidCheck.IsSelectedDateValid(datePicker))
            {
                MessageBoxDisplay.ShowMessage(ThreeValueConcat.Concat(StringPool.ReadPackedString(53198), ModeLabelReader.GetCurrentModeLabel(ProgramContext.GetCurrentContext()), StringPool.ReadPackedString(53241)), StringPool.ReadPackedString(52572), OkButtonSet.GetButtons(), (SynMessageBoxIcons)EmbeddedData.ReadInt32(14504));
                return;
            }

            // The as cast yields null if the selected item is not a Mandant; the Mandant is then
            // read back from the context, so the factory receives whatever the context holds after
            // this set.
            CurrentMandantSetter.SetCurrentMandant(ProgramContext.GetCurrentContext(), SelectedItemReader.GetSelectedItem(mandantComboBox) as Mandant);

            Mandant _mandant = CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext());


            // HasValue was checked above, so .Value below does not throw.
            myDate = DatePickerSelectedDateReader.GetSelectedDate(datePicker);
            Jahresabschluss _jahresabschluss = GarlaLio.Helpers.MandantFactory.CreateJahresabschluss(
                _mandant,
                myDate.Value,
                EmbeddedData.ReadInt32(14508) != 0,
                _linkPreviousJahresabschluss);

            // When the factory returns null, both properties keep their previous values but the
            // window still closes with DialogResult true, so a true result alone does not show
            // that a record was created.
            if (!object.Equals(null, _jahresabschluss))
            {
                SelectedMandant = CurrentMandantReader.GetCurrentMandant(ProgramContext.GetCurrentContext());
                SelectedJahresabschluss = _jahresabschluss;
            }

            DialogResult = true;
            Close();
        }

    }
}
