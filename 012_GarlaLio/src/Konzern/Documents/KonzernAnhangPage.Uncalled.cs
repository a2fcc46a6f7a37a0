using System.Linq;
using System.Windows;
using GarlaLio.Konzern.Models;

namespace GarlaLio.Konzern.Documents
{
    // Nothing calls these members; they need Subsidiary.CompanyType/CompanyTypes, MainViewModel.Kernbereich,
    // WordHelper.GetCurrentPageNumber and WpDialog, which exist nowhere.
    public partial class KonzernAnhangPage
    {
        private void Folge_ValueChanged(object sender, RoutedEventArgs e)
        {
            // The page is checked again on every value change, so the signature's finish state
            // follows the current input.
            Holders.SignatureFinishSetter.SetCanBeFinished(documentSignature, Holders.PageFinishCheck.CheckCanBeFinished(this));
        }

        /// <summary>
        /// This is false when _comp is empty.
        /// </summary>
        private bool _hasComp()
        {
            return _comp.Any(o => o.CompanyType == CompanyTypes.Tochter);
        }

        private bool _hasShareholders()
        {
            return _comp.Any(o => o.CompanyType == CompanyTypes.Gemeinschaftsunternehmen);
        }

        private bool VisiByAuftragsart()
        {
            // Only pages in the Kernbereich depend on the dialog's answer. All other pages count
            // as visible.
            if (MainViewModel.Kernbereich(WordHelper.GetCurrentPageNumber(this),
                Properties.Resources.Folgeblatt_Anhang_27))
            {
                return WpDialog.IsWithKuerzungJahr().IsTrue();
            }

            return true;
        }

    }
}
