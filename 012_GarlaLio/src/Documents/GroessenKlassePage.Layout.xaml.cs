/*
 * Builds the page's whole visual tree in code. The fields create every control when the page is
 * constructed. InitializeComponent then nests the controls into stack panels, group boxes and
 * borders, and places the top-level elements one per row in ContentGrid. It also subscribes the
 * page's handlers to the calculate button, the numeric text boxes and a few option boxes. Fill and
 * AddRows are the helpers that do the nesting and row placement. InitializeComponent must run only
 * once, because WPF throws when an element that already has a logical parent is added to another
 * container.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Cyterix.Wpf.Controls;
using MinoTia;
using GarlaLio.Documents.Helpers;
using RadioCheckBox = MinoTia.SynRadioCheckBox;
using DocumentSignature = GarlaLio.Documents.Helpers.WpDocumentSignature.WpDocumentSignature;

namespace GarlaLio.Documents
{
    public partial class GroessenKlassePage : WpBasicPage
    {
        /// <summary>
        /// Becomes the page's Content, and ContentGrid is its only child, so the grid takes all the
        /// space the DockPanel gives its last child.
        /// </summary>
        internal DockPanel MainDockPanel = new DockPanel();
        /// <summary>
        /// Gets one auto-height row per element passed to AddRows, so the top-to-bottom order on
        /// screen follows the argument order of that call.
        /// </summary>
        internal Grid ContentGrid = new Grid();
        internal TextBlock TitleTextBlock = new TextBlock();
        internal RichTextBox NotesRichTextBox = new RichTextBox();
        internal StackPanel OptionsStackPanel = new StackPanel();
        internal RadioCheckBox FirstOptionCheckBox = new RadioCheckBox();
        internal RadioCheckBox SecondOptionCheckBox = new RadioCheckBox();
        internal StackPanel SizePanel = new StackPanel();
        internal SynGroupBox SizeGroupBox = new SynGroupBox();
        internal TextBlock SizeLabel = new TextBlock();
        internal TextBlock SizeUnitLabel = new TextBlock();
        /// <summary>
        /// Placed as a row by AddRows, but InitializeComponent gives it no content.
        /// </summary>
        internal SynGroupBox ClassGroupBox = new SynGroupBox();
        internal SynGroupBox DetailGroupBox = new SynGroupBox();
        internal TextBlock DetailLabelOne = new TextBlock();
        internal TextBlock DetailLabelTwo = new TextBlock();
        internal TextBlock DetailLabelThree = new TextBlock();
        internal SynGroupBox ThirdGroupBox = new SynGroupBox();
        internal TextBlock ThirdLabelOne = new TextBlock();
        internal TextBlock ThirdLabelTwo = new TextBlock();
        internal TextBlock ThirdLabelThree = new TextBlock();
        internal TextBlock ThirdLabelFour = new TextBlock();
        internal SynGroupBox FourthGroupBox = new SynGroupBox();
        internal TextBlock FourthLabelOne = new TextBlock();
        internal TextBlock FourthLabelTwo = new TextBlock();
        internal TextBlock FourthLabelThree = new TextBlock();
        internal TextBlock FourthLabelFour = new TextBlock();
        internal StackPanel FourthPanel = new StackPanel();
        internal TextBlock FourthValueLabel = new TextBlock();
        internal TextBlock FourthUnitLabel = new TextBlock();
        internal TextBlock FourthNoteLabel = new TextBlock();
        internal TextBlock FourthTitleLabel = new TextBlock();
        internal TextBlock FourthSubtitleLabel = new TextBlock();
        internal TextBlock FourthHintLabel = new TextBlock();
        internal SynGroupBox FifthGroupBox = new SynGroupBox();
        internal RadioCheckBox FifthFirstCheckBox = new RadioCheckBox();
        internal RadioCheckBox FifthSecondCheckBox = new RadioCheckBox();
        internal RadioCheckBox FifthThirdCheckBox = new RadioCheckBox();
        internal RadioCheckBox FifthFourthCheckBox = new RadioCheckBox();
        internal RadioCheckBox FifthFifthCheckBox = new RadioCheckBox();
        internal RadioCheckBox FifthSixthCheckBox = new RadioCheckBox();
        internal SynGroupBox SixthGroupBox = new SynGroupBox();
        internal TextBlock SixthLabel = new TextBlock();
        /// <summary>
        /// This box and the other TextBoxes in the Sixth, Seventh, Eighth, Tenth, Eleventh and
        /// Twelfth group boxes make up the eighteen boxes that get the key-down and focus-loss
        /// preview handlers.
        /// </summary>
        internal TextBox FirstGroupThirdBox = new TextBox();
        internal TextBox FirstGroupSecondBox = new TextBox();
        internal TextBox FirstGroupFirstBox = new TextBox();
        internal SynGroupBox SeventhGroupBox = new SynGroupBox();
        internal TextBlock SeventhLabel = new TextBlock();
        internal TextBox SecondGroupThirdBox = new TextBox();
        internal TextBox SecondGroupSecondBox = new TextBox();
        internal TextBox DepthStartTextBox = new TextBox();
        internal SynGroupBox EighthGroupBox = new SynGroupBox();
        internal TextBlock EighthLabel = new TextBlock();
        internal TextBox DepthEndTextBox = new TextBox();
        internal TextBox DepthMinTextBox = new TextBox();
        internal TextBox DepthMaxTextBox = new TextBox();
        internal SynGroupBox NinthGroupBox = new SynGroupBox();
        internal RadioCheckBox ExtendedSizeCheckBox = new RadioCheckBox();
        internal RadioCheckBox NinthSecondCheckBox = new RadioCheckBox();
        internal RadioCheckBox NinthThirdCheckBox = new RadioCheckBox();
        internal RadioCheckBox NinthFourthCheckBox = new RadioCheckBox();
        internal RadioCheckBox NinthFifthCheckBox = new RadioCheckBox();
        internal RadioCheckBox NinthSixthCheckBox = new RadioCheckBox();
        internal RadioCheckBox NinthSeventhCheckBox = new RadioCheckBox();
        internal SynGroupBox TenthGroupBox = new SynGroupBox();
        internal TextBlock TenthLabel = new TextBlock();
        internal TextBox FourthGroupThirdBox = new TextBox();
        internal TextBox FourthGroupSecondBox = new TextBox();
        internal TextBox FourthGroupFirstBox = new TextBox();
        internal SynGroupBox EleventhGroupBox = new SynGroupBox();
        internal TextBlock EleventhLabel = new TextBlock();
        internal TextBox EleventhFirstTextBox = new TextBox();
        internal TextBox EleventhSecondTextBox = new TextBox();
        internal TextBox EleventhThirdTextBox = new TextBox();
        internal SynGroupBox TwelfthGroupBox = new SynGroupBox();
        internal TextBlock TwelfthLabel = new TextBlock();
        internal TextBox SixthGroupThirdBox = new TextBox();
        internal TextBox SecondaryDepthMinTextBox = new TextBox();
        internal TextBox PrimaryDepthMinTextBox = new TextBox();
        internal SynGroupBox ThirteenthGroupBox = new SynGroupBox();
        /// <summary>
        /// Set as the only content of ThirteenthGroupBox rather than placed in a panel.
        /// </summary>
        internal DummyErgebnis DummyResult = new DummyErgebnis();
        internal SynGroupBox FourteenthGroupBox = new SynGroupBox();
        internal Border BorderOne = new Border();
        internal RichTextBox FirstNotesRichTextBox = new RichTextBox();
        internal Border SecondBorder = new Border();
        internal RadioCheckBox FirstOptionRadioBox = new RadioCheckBox();
        internal StackPanel FirstOptionPanel = new StackPanel();
        internal Border ThirdBorder = new Border();
        internal RadioCheckBox SecondOptionRadioBox = new RadioCheckBox();
        internal Border FourthBorder = new Border();
        /// <summary>
        /// Shown inside FourthBorder, which sits in FirstOptionPanel, and its ValueChanged is the
        /// one routed to the GroupBoxErgebnisKleinGrosseJapJa handler.
        /// </summary>
        internal RadioCheckBox ThirdOptionRadioBox = new RadioCheckBox();
        internal RadioCheckBox FourthOptionRadioBox = new RadioCheckBox();
        internal RadioCheckBox FifthOptionRadioBox = new RadioCheckBox();
        internal RadioCheckBox ReliefMainOptionB = new RadioCheckBox();
        internal RadioCheckBox GroupOneFlagBox = new RadioCheckBox();
        internal RadioCheckBox EighthOptionRadioBox = new RadioCheckBox();
        /// <summary>
        /// Shares CbErleichterung_ValueChanged with EighteenthOptionRadioBox and
        /// GroupThreeCheckedBox, so that handler runs for a change on any of the three.
        /// </summary>
        internal RadioCheckBox GroupOneCheckedBox = new RadioCheckBox();
        internal RadioCheckBox GroupOneAnhangBox = new RadioCheckBox();
        internal RadioCheckBox EleventhOptionRadioBox = new RadioCheckBox();
        internal StackPanel SecondOptionPanel = new StackPanel();
        internal Border BorderTwo = new Border();
        internal RichTextBox SecondNotesRichTextBox = new RichTextBox();
        internal Border BorderThree = new Border();
        internal RichTextBox ThirdNotesRichTextBox = new RichTextBox();
        internal Border SeventhBorder = new Border();
        internal RadioCheckBox TwelfthOptionRadioBox = new RadioCheckBox();
        internal RadioCheckBox GroupTwoDirectBox = new RadioCheckBox();
        internal RadioCheckBox FourteenthOptionRadioBox = new RadioCheckBox();
        internal RadioCheckBox FifteenthOptionRadioBox = new RadioCheckBox();
        internal RadioCheckBox GroupTwoFlagBox = new RadioCheckBox();
        internal RadioCheckBox GroupTwoUrteilBox = new RadioCheckBox();
        internal RadioCheckBox EighteenthOptionRadioBox = new RadioCheckBox();
        internal Border BorderFour = new Border();
        internal RichTextBox FourthNotesRichTextBox = new RichTextBox();
        internal Border BorderFive = new Border();
        internal RichTextBox FifthNotesRichTextBox = new RichTextBox();
        internal RadioCheckBox GroupThreeDirectBox = new RadioCheckBox();
        internal RadioCheckBox GroupThreeYesBox = new RadioCheckBox();
        internal RadioCheckBox ReliefGroupThreeOptionB = new RadioCheckBox();
        internal RadioCheckBox GroupThreeFlagBox = new RadioCheckBox();
        internal RadioCheckBox GroupThreeUrteilBox = new RadioCheckBox();
        internal RadioCheckBox GroupThreeCheckedBox = new RadioCheckBox();
        internal Border BorderSix = new Border();
        internal RadioCheckBox StopOneBox = new RadioCheckBox();
        internal RadioCheckBox StopTwoBox = new RadioCheckBox();
        internal RadioCheckBox StopThreeBox = new RadioCheckBox();
        internal RadioCheckBox StopFourBox = new RadioCheckBox();
        /// <summary>
        /// Sits in BorderSix's stack panel, below the four stop boxes.
        /// </summary>
        internal SynRichTextBox FourthRichTextBox = new SynRichTextBox();
        internal Border BorderSeven = new Border();
        internal RadioCheckBox StopGroupBox = new RadioCheckBox();
        internal Border BorderEight = new Border();
        /// <summary>
        /// Wrapped in a TextBlock that InitializeComponent creates as BorderEight's child, so text
        /// shown there is set through this run.
        /// </summary>
        internal Run FirstRun = new Run();
        internal RadioCheckBox GroupSixBox = new RadioCheckBox();
        internal RadioCheckBox GroupSixFlagBox = new RadioCheckBox();
        internal RadioCheckBox ThirtySecondOptionRadioBox = new RadioCheckBox();
        internal RadioCheckBox GroupSixAltBox = new RadioCheckBox();
        internal UsedHoursInput UsedHoursInputControl = new UsedHoursInput();
        internal DocumentSignature DocumentSignatureControl = new DocumentSignature();

        /// <summary>
        /// Works from the inside out: it fills the inner panels, hands them to their group box or
        /// border, builds FirstOptionPanel and SecondOptionPanel before stacking them into
        /// FourteenthGroupBox, and only then adds the twenty top-level elements as grid rows. The
        /// calculate button is a local created here and is reached only through its Click handler.
        /// Handlers are attached last, after every control is in the tree.
        /// </summary>
        private void InitializeComponent()
        {
            Content = MainDockPanel;
            MainDockPanel.Children.Add(ContentGrid);

            Fill(OptionsStackPanel, FirstOptionCheckBox, SecondOptionCheckBox);

            SizeGroupBox.Content = Fill(new StackPanel(), SizeLabel, SizeUnitLabel);
            Fill(SizePanel, SizeGroupBox);

            DetailGroupBox.Content = Fill(new StackPanel(), DetailLabelOne, DetailLabelTwo, DetailLabelThree);
            ThirdGroupBox.Content = Fill(new StackPanel(), ThirdLabelOne, ThirdLabelTwo, ThirdLabelThree, ThirdLabelFour);

            Fill(FourthPanel, FourthValueLabel, FourthUnitLabel, FourthNoteLabel, FourthTitleLabel, FourthSubtitleLabel, FourthHintLabel);
            FourthGroupBox.Content = Fill(new StackPanel(), FourthLabelOne, FourthLabelTwo, FourthLabelThree, FourthLabelFour, FourthPanel);

            var calculateButton = new Button();
            calculateButton.Click += Button_Click;
            FifthGroupBox.Content = Fill(new StackPanel(), calculateButton, FifthFirstCheckBox, FifthSecondCheckBox,
                FifthThirdCheckBox, FifthFourthCheckBox, FifthFifthCheckBox, FifthSixthCheckBox);

            SixthGroupBox.Content = Fill(new StackPanel(), SixthLabel, FirstGroupThirdBox, FirstGroupSecondBox, FirstGroupFirstBox);
            SeventhGroupBox.Content = Fill(new StackPanel(), SeventhLabel, SecondGroupThirdBox, SecondGroupSecondBox, DepthStartTextBox);
            EighthGroupBox.Content = Fill(new StackPanel(), EighthLabel, DepthEndTextBox, DepthMinTextBox, DepthMaxTextBox);
            NinthGroupBox.Content = Fill(new StackPanel(), ExtendedSizeCheckBox, NinthSecondCheckBox, NinthThirdCheckBox,
                NinthFourthCheckBox, NinthFifthCheckBox, NinthSixthCheckBox, NinthSeventhCheckBox);
            TenthGroupBox.Content = Fill(new StackPanel(), TenthLabel, FourthGroupThirdBox, FourthGroupSecondBox, FourthGroupFirstBox);
            EleventhGroupBox.Content = Fill(new StackPanel(), EleventhLabel, EleventhFirstTextBox, EleventhSecondTextBox, EleventhThirdTextBox);
            TwelfthGroupBox.Content = Fill(new StackPanel(), TwelfthLabel, SixthGroupThirdBox, SecondaryDepthMinTextBox, PrimaryDepthMinTextBox);
            ThirteenthGroupBox.Content = DummyResult;

            BorderOne.Child = FirstNotesRichTextBox;
            SecondBorder.Child = FirstOptionRadioBox;
            ThirdBorder.Child = SecondOptionRadioBox;
            FourthBorder.Child = ThirdOptionRadioBox;
            Fill(FirstOptionPanel, ThirdBorder, FourthBorder, FourthOptionRadioBox, FifthOptionRadioBox, ReliefMainOptionB,
                GroupOneFlagBox, EighthOptionRadioBox, GroupOneCheckedBox, GroupOneAnhangBox, EleventhOptionRadioBox);

            BorderTwo.Child = SecondNotesRichTextBox;
            BorderThree.Child = ThirdNotesRichTextBox;
            SeventhBorder.Child = TwelfthOptionRadioBox;
            BorderFour.Child = FourthNotesRichTextBox;
            BorderFive.Child = FifthNotesRichTextBox;
            BorderSix.Child = Fill(new StackPanel(), StopOneBox, StopTwoBox, StopThreeBox, StopFourBox, FourthRichTextBox);
            BorderSeven.Child = StopGroupBox;
            BorderEight.Child = new TextBlock(FirstRun);
            Fill(SecondOptionPanel, BorderTwo, BorderThree, SeventhBorder, GroupTwoDirectBox, FourteenthOptionRadioBox,
                FifteenthOptionRadioBox, GroupTwoFlagBox, GroupTwoUrteilBox, EighteenthOptionRadioBox, BorderFour, BorderFive,
                GroupThreeDirectBox, GroupThreeYesBox, ReliefGroupThreeOptionB, GroupThreeFlagBox, GroupThreeUrteilBox,
                GroupThreeCheckedBox, BorderSix, BorderSeven, BorderEight, GroupSixBox, GroupSixFlagBox,
                ThirtySecondOptionRadioBox, GroupSixAltBox);

            FourteenthGroupBox.Content = Fill(new StackPanel(), BorderOne, SecondBorder, FirstOptionPanel, SecondOptionPanel);

            AddRows(TitleTextBlock, NotesRichTextBox, OptionsStackPanel, SizePanel, ClassGroupBox, DetailGroupBox,
                ThirdGroupBox, FourthGroupBox, FifthGroupBox, SixthGroupBox, SeventhGroupBox, EighthGroupBox,
                NinthGroupBox, TenthGroupBox, EleventhGroupBox, TwelfthGroupBox, ThirteenthGroupBox,
                FourteenthGroupBox, UsedHoursInputControl, DocumentSignatureControl);

            foreach (var numberBox in new[]
            {
                FirstGroupThirdBox, FirstGroupSecondBox, FirstGroupFirstBox,
                SecondGroupThirdBox, SecondGroupSecondBox, DepthStartTextBox,
                DepthEndTextBox, DepthMinTextBox, DepthMaxTextBox,
                FourthGroupThirdBox, FourthGroupSecondBox, FourthGroupFirstBox,
                EleventhFirstTextBox, EleventhSecondTextBox, EleventhThirdTextBox,
                SixthGroupThirdBox, SecondaryDepthMinTextBox, PrimaryDepthMinTextBox
            })
            {
                numberBox.PreviewKeyDown += TextBox_PreviewKeyDown;
                numberBox.PreviewLostKeyboardFocus += TextBox_PreviewLostKeyboardFocus;
            }

            ThirdOptionRadioBox.ValueChanged += GroupBoxErgebnisKleinGrosseJapJa_OnValueChanged;
            GroupOneCheckedBox.ValueChanged += CbErleichterung_ValueChanged;
            EighteenthOptionRadioBox.ValueChanged += CbErleichterung_ValueChanged;
            GroupThreeCheckedBox.ValueChanged += CbErleichterung_ValueChanged;
        }

        /// <summary>
        /// Returns the same panel it was given, so a call can be used directly as a Content or
        /// Child value. For example, Fill(new StackPanel(), SizeLabel, SizeUnitLabel) yields a
        /// StackPanel holding those two labels in that order.
        /// </summary>
        private static Panel Fill(Panel panel, params UIElement[] children)
        {
            // Children are appended after any that are already there, so filling a panel twice
            // adds the elements again.
            foreach (var child in children)
                panel.Children.Add(child);
            // Returned as Panel, which fits both ContentControl.Content and Border.Child.
            return panel;
        }

        /// <summary>
        /// Appends each element as a new auto-sized row of ContentGrid, in argument order.
        /// </summary>
        private void AddRows(params UIElement[] rows)
        {
            // Each pass adds one row and one child, so rows and elements stay matched one to one.
            foreach (var row in rows)
            {
                // Auto height lets each row size to its content, so an empty group box takes
                // little space.
                ContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                // Count - 1 is the index of the row just added. If the grid starts with no rows,
                // the first element gets row 0, and the last of the twenty passed by
                // InitializeComponent gets row 19.
                Grid.SetRow(row, ContentGrid.RowDefinitions.Count - 1);
                // Setting the attached Grid.Row before the add places the child directly in its
                // row.
                ContentGrid.Children.Add(row);
            }
        }
    }
}
