/*
 * Drives a WPF review page whose radio check boxes decide whether a result group with three
 * options and two reason boxes is shown, and whether the signature control may finish. In group
 * mode, InitPage swaps the header and two option captions, attaches one value-changed handler to
 * every SynRadioCheckBox, then raises the result-changed event. Each box change runs
 * ShowHideControls, which resets default visibility, overrides it when any box is checked, and
 * updates the signature's finish state. CheckCanBeFinished rebuilds the signature's open-task list
 * from the current selections.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MinoTia;

namespace GarlaLio.Documents.Lagebericht
{
    /// <summary>
    /// Interaction logic for GesamtPruefungLageberichtPage.xaml
    /// </summary>
    public partial class GesamtPruefungLageberichtPage : WpBasicPage
    {
        public GesamtPruefungLageberichtPage()
        {
            InitializeComponent();

            // Right after the XAML controls exist, the attachment display is set from this page's
            // export options and its attachment default.
            Holders.ShowAttachmentsSetter.SetShowAttachments(Holders.ExportOptionsReader.GetExportOptions(this), Holders.AttachmentExportDefault.ShowAttachments(this));
        }

        public override void InitPage()
        {
            // When the group-mode check on the current program context passes, the header and the
            // first and third result captions are replaced before the base initialization runs.
            if (Holders.GroupModeActiveCheck.IsKonzernModusActive(Holders.ProgramContext.GetCurrentContext()))
            {
                Holders.TextBlockText.Set(HeaderTextBlock, Holders.StringPool.ReadPackedString(320904));
                ResultOptionOne.Caption = Holders.StringPool.ReadPackedString(320991);
                ResultOptionThree.Caption = Holders.StringPool.ReadPackedString(321030);
            }
            base.InitPage();
            // Each SynRadioCheckBox in the logical tree gets the same handler, so toggling any of
            // them recomputes visibility and the finish state.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this).ToList().ForEach((cb) => Holders.ValueChangedHook.AddValueChangedHandler(cb, new RoutedPropertyChangedEventHandler<bool>(PruefungLageberichRCB_ValueChanged)));
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        public override void RefreshResult()
        {
            ShowHideControls();
            Holders.ResultChangedRaiser.RaiseResultChangedEvent(this);
        }

        public override bool CheckCanBeFinished()
        {
            // Open tasks are cleared first, so each call rebuilds the list from the current state
            // instead of adding to earlier messages.
            Holders.OpenTaskClearer.ClearOpenTasks(SignatureControl);
            if (!Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                Holders.OpenTaskAdder.AddOpenTask(SignatureControl, Holders.NotSelectedMessage.GetText());
            }
            // The result checks below apply only while ResultGroupBox is visible.
            if (Holders.VisibilityReader.GetVisibility(ResultGroupBox) == Visibility.Visible)
                if (!Holders.CheckStateReader.IsChecked(ResultOptionOne) &&
                    !Holders.CheckStateReader.IsChecked(ResultOptionTwo) &&
                    !Holders.CheckStateReader.IsChecked(ResultOptionThree))
                    Holders.OpenTaskAdder.AddOpenTask(SignatureControl, Holders.StringPool.ReadPackedString(171717));
            // Option three needs text in the second reason box and option two in the first; option
            // one needs no reason.
            if (Holders.VisibilityReader.GetVisibility(ResultGroupBox) == Visibility.Visible)
                if ((Holders.CheckStateReader.IsChecked(ResultOptionThree) && Holders.RichTextEmptyCheck.IsEmpty(ReasonTextBoxTwo)) ||
            (Holders.CheckStateReader.IsChecked(ResultOptionTwo) && Holders.RichTextEmptyCheck.IsEmpty(ReasonTextBoxOne)))
                    Holders.OpenTaskAdder.AddOpenTask(SignatureControl, Holders.StringPool.ReadPackedString(171093));
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, SignatureControl, Holders.EmbeddedData.ReadInt32(73856) != 0);
        }

        private void PruefungLageberichRCB_ValueChanged(object sender, RoutedEventArgs e)
        {
            ShowHideControls();
        }

        private void SetDefaultVisibility()
        {
            Holders.VisibilitySetter.SetVisibility(ResultGroupBox, (Visibility)Holders.EmbeddedData.ReadInt32(73860));
            Holders.VisibilitySetter.SetVisibility(DummyResultPanel, (Visibility)Holders.EmbeddedData.ReadInt32(73864));
        }

        private void ShowHideControls()
        {
            // Defaults are applied first, so unchecking every box returns both panels to their
            // initial state.
            SetDefaultVisibility();
            if (Holders.RadioCheckBoxScan.AnyChecked(this))
            {
                Holders.VisibilitySetter.SetVisibility(ResultGroupBox, (Visibility)Holders.EmbeddedData.ReadInt32(73868));
                Holders.VisibilitySetter.SetVisibility(DummyResultPanel, (Visibility)Holders.EmbeddedData.ReadInt32(73872));
            }
            // The finish state is set after the visibility changes, because the page's result
            // checks depend on ResultGroupBox's visibility.
            Holders.SignatureFinishSetter.SetCanBeFinished(SignatureControl, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        private void ResultReason_KeyUp(object sender, KeyEventArgs e)
        {
            // Typing in a reason box reruns the finish check so open tasks follow the current
            // text; the returned value is not used here.
            Holders.PageFinishCheck.CheckCanBeFinished(this);
        }
    }
}
