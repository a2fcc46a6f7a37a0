using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Documents.BuchungsdatenBearbeiten.ViewModel
{
    public partial class BuchungsdatenBearbeitenViewModel
    {
        /// <summary>
        /// The client whose accounting data the dialog edits: the current one.
        /// </summary>
        public Mandant ActualMandant => WpSingleton.Instance.CurrentMandant;
    }
}
