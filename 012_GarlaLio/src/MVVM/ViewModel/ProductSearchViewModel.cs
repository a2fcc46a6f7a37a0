using System;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Helpers.ViewModel;

namespace GarlaLio.MVVM.ViewModel
{
    /// <summary>
    /// The "unknown" form field: a page view model created without a form field of its own shares
    /// this signature, and WpViewModel hides the used-hours box for it.
    /// </summary>
    public static class ProductSearchViewModel
    {
        public static readonly Guid FORMALFELD_UNKNOWN_ID = Guid.Empty;

        public static readonly SignatureViewModel SIGNATURE_VM_FORMEL_FELD_UNKNOWN =
            new SignatureViewModel(new WpFormalfeld { Id = FORMALFELD_UNKNOWN_ID });
    }
}
