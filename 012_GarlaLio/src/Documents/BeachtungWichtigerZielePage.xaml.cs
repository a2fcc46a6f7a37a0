/*
 * Switches the page between an editable answer group and an alternative result depending on
 * whether the mandant is read-only, and validates the page before it can be finished. InitPage
 * wires every SynRadioCheckBox to re-run SetVisibility and then applies it once.
 * CheckCanBeFinished rebuilds the Signature's open-task list and reports success only when that
 * list ends up empty. Its answer checks depend on PrimaryGroup's visibility, so they rely on
 * SetVisibility having run first.
 */
using System.Windows;
using System.Windows.Input;
using MinoTia;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Documents;

public partial class BeachtungWichtigerZielePage : WpBasicPage
{
    /// <summary>
    /// The slide show section is shown only for admins, and this is decided once at construction.
    /// </summary>
    public BeachtungWichtigerZielePage()
    {
        InitializeComponent();

        // add new Group for visibility of slides section
#pragma warning disable CS0618 // Typ oder Element ist veraltet
        PageSlideShow.Visibility = GarlaLio.Properties.Settings.IsAdmin ? Visibility.Visible : Visibility.Collapsed;
#pragma warning restore CS0618 // Typ oder Element ist veraltet
    }

    public override void InitPage()
    {
        base.InitPage();

        // alle Radiobuttonse
        foreach (var cb in UIHelper.FindLogicalChildren<SynRadioCheckBox>(this))
        {
#pragma warning disable CS8622 // Die Nullzulässigkeit von Verweistypen beim Parameter entspricht (möglicherweise aufgrund von Attributen für die Nullzulässigkeit) nicht dem Zieldelegaten.
            cb.ValueChanged += Cb_ValueChanged;
#pragma warning restore CS8622 // Die Nullzulässigkeit von Verweistypen beim Parameter entspricht (möglicherweise aufgrund von Attributen für die Nullzulässigkeit) nicht dem Zieldelegaten.
        }

        // Applies the layout once so the page is correct before any radio button changes.
        SetVisibility();
    }

    private void Cb_ValueChanged(object sender, RoutedPropertyChangedEventArgs<bool> e) => SetVisibility();

    private void SetVisibility()
    {
        // When read-only, PrimaryGroup is collapsed, AlternativeResult is shown and the signature
        // is disabled.
        if (!WpSingleton.Instance.IsMandantReadonly)
        {
            PrimaryGroup.Visibility = Visibility.Visible;
            AlternativeResult.Visibility = Visibility.Collapsed;
        }
        else
        {
            PrimaryGroup.Visibility = Visibility.Collapsed;
            AlternativeResult.Visibility = Visibility.Visible;
        }

        Signature.IsEnabled = !WpSingleton.Instance.IsMandantReadonly;
    }

    public override bool CheckCanBeFinished()
    {
        // Clearing first keeps tasks from an earlier check from piling up.
        Signature.ClearOpenTasks();
        if (WpSingleton.Instance.IsMandantReadonly)
        {
            Signature.AddOpenTask(Res.NotEditNotPossible);
        }

        // Answer checks run only while the editable group is shown.
        if (PrimaryGroup.Visibility == Visibility.Visible)
        {
            if (!(OptionYes.IsChecked == true || OptionNo.IsChecked == true))
            {
                Signature.AddOpenTask(Res.SelectExactlyOneElement);
            }

            // Choosing No requires a non-blank statement, and the group header text becomes the
            // task message.
            if (OptionNo.IsChecked == true)
            {
                if (string.IsNullOrWhiteSpace(ResultStatement.Text))
                {
                    Signature.AddOpenTask(PrimaryGroup.Header?.ToString());
                }
            }
        }

        return !Signature.HasOpenTasks;
    }

    private void ResultStatement_KeyUp(object sender, KeyEventArgs e)
    {
        bool OnKeyUp = WpSingleton.Instance.IsMandantReadonly;
    }
}
