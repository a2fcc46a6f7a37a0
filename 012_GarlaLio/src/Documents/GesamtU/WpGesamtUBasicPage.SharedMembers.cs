using System.Windows;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

namespace GarlaLio.Documents.GesamtU
{
    /// <summary>
    /// Members the overall-assessment (GesamtU) pages share, worked out from their calls.
    /// </summary>
    public partial class WpGesamtUBasicPage
    {
        /// <summary>
        /// Whether the page may be edited: not while the client is opened read-only.
        /// </summary>
        protected bool IsEditable => !WpSingleton.Instance.IsMandantReadonly;

        /// <summary>
        /// Whether the document may be edited (the same rule as IsEditable).
        /// </summary>
        protected bool IsDocumentEditable => IsEditable;

        /// <summary>
        /// Whether the program runs in group (Konzern) mode.
        /// </summary>
        protected bool IstKonzern => WpSingleton.Instance.IsKonzernModusActive;

        /// <summary>
        /// Second change handler of the radio check boxes in group mode: re-runs the page's checks.
        /// </summary>
        protected void Cb_ValueChanged(object sender, RoutedEventArgs e)
        {
            CheckCanBeFinished();
        }

        /// <summary>
        /// The page's final check (OpenTasksCheck.HasNoOpenTasks): it can be finished when its signature holds no open task. No
        /// code shows what the option the callers pass stands for; it is not read.
        /// </summary>
        protected bool CheckCanBeFinished(WpDocumentSignature signature, bool option)
        {
            return Holders.OpenTasksCheck.HasNoOpenTasks(this, signature, option);
        }

        /// <summary>
        /// Runs the page's checks and tells its signature whether the page can be finished.
        /// </summary>
        protected void RefreshPageState(WpBasicPage page)
        {
            var canBeFinished = page.CheckCanBeFinished();
            var signature = page.GetDocumentSignature();
            if (signature != null)
            {
                signature.CanBeFinished = canBeFinished;
            }
        }

        /// <summary>
        /// Shows the page's hours in its used-hours input.
        /// </summary>
        protected internal void FillUsedZeitBox()
        {
            var usedHours = GetUsersUsedHoursInput();
            if (usedHours != null && UsedHoursResult != null)
            {
                usedHours.hoursTextBox.Text = UsedHoursResult.Hours;
                usedHours.usedHoursTextBox.Text = UsedHoursResult.UsedHours;
            }
        }
    }
}
