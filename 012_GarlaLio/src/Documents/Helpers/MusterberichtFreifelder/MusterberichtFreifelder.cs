/*
 * Blocks the yes/no choice of a free-question group until that group's question text box holds
 * text. The shared base overrides the preview mouse-down handler it inherits from FreifelderBasic,
 * and seven XAML-backed controls derive from it. Those controls add nothing but
 * InitializeComponent, so every one of them gets the same check.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;

namespace GarlaLio.Documents.Helpers.MusterberichtFreifelder
{
    public class MusterberichtFreifelderBasic : GarlaLio.Documents.Helpers.Freifragen.FreifelderBasic
    {
        /// <summary>
        /// The sender is treated as a SynRadioCheckBox, and the check runs in the preview stage,
        /// before the checkbox reacts to the click.
        /// </summary>
        protected override void cb_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Es darf Ja/Nein erst ausgewählt werden wenn ein Text vorhanden ist
            var cb = sender as SynRadioCheckBox;
            // The text box is looked up by name inside the nearest enclosing SynGroupBox. Each
            // checkbox is therefore judged only by the text field of its own group, whose name
            // comes from KeyQuestionTextField in the base class.
            var gb = UIHelper.TryFindParent<SynGroupBox>(cb);
            var rtb = gb.FindName(KeyQuestionTextField) as SynRichTextBox;
            if (rtb.HasNoText)
            {
                // Marking the preview event as handled stops the click from reaching the checkbox,
                // so its yes/no state stays unchanged while the warning is shown.
                e.Handled = true;
                SynMessageBox.Show("Bitte geben Sie zuerst einen Inhalt/Hinweise-Text ein,\nbevor Sie „Ja“/„Nein“ anklicken.",
                    "Inhalt/Hinweise-Text nicht vorhanden",
                    SynMessageBoxButtons.OK,
                    SynMessageBoxIcons.Warning);
            }
        }
    }

    /// <summary>
    /// Interaction logic for MusterberichtFreifelder.xaml
    /// </summary>
    public partial class MusterberichtFreifelder : MusterberichtFreifelderBasic
    {
        public MusterberichtFreifelder()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for MusterberichtFreifelder2.xaml
    /// </summary>
    public partial class MusterberichtFreifelder2 : MusterberichtFreifelderBasic
    {
        public MusterberichtFreifelder2()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for MusterberichtFreifelder3.xaml
    /// </summary>
    public partial class MusterberichtFreifelder3 : MusterberichtFreifelderBasic
    {
        public MusterberichtFreifelder3()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for MusterberichtFreifelder4.xaml
    /// </summary>
    public partial class MusterberichtFreifelder4 : MusterberichtFreifelderBasic
    {
        public MusterberichtFreifelder4()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for MusterberichtFreifelder5.xaml
    /// </summary>
    public partial class MusterberichtFreifelder5 : MusterberichtFreifelderBasic
    {
        public MusterberichtFreifelder5()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Interaction logic for MusterberichtFreifelder6.xaml
    /// </summary>
    public partial class MusterberichtFreifelder6 : MusterberichtFreifelderBasic
    {
        public MusterberichtFreifelder6()
        {
            InitializeComponent();
        }
    }
    /// <summary>
    /// Interaction logic for MusterberichtFreifelder7.xaml
    /// </summary>
    public partial class MusterberichtFreifelder7 : MusterberichtFreifelderBasic
    {
        public MusterberichtFreifelder7()
        {
            InitializeComponent();
        }
    }
}
