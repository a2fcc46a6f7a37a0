using System;
using System.Windows;

namespace GarlaLio.Documents
{
    public partial class KMUKomplexitaetMainPage
    {
        private void KomplexitaetItPage_ResultChanged(object sender, RoutedEventArgs e)
        {
            // Only a KomplexitaetITPage sender goes on; any other sender leaves both tabs as they
            // are.
            KomplexitaetITPage page = sender as KomplexitaetITPage;
            if (page != null)
            {
                KmuKriterienTab.IsEnabled = true;
                KomplexitaetItTab.IsEnabled = true;
                Action action = () =>
                {
                    // Any IT result change marks that page finished before the requirements are
                    // checked again.
                    page.IsFinished = true;
                    this.CheckForUnfinishedRequirements();
                };
                // The flag and the requirement check are handed to RegisterForPolling instead of
                // running here, so the tabs are enabled first.
                this.RegisterForPolling(action);
            }
        }
    }
}
