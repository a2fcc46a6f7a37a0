/*
 * Extends the base list view model with two flags, record and grouped-account lists, and a final
 * annual surplus read from the document. The surplus starts from the document's income sum and
 * then passes through the inherited WithoutAccountingRecordsJahresueberschuss.
 */
using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public class ApDeckblattUmbuchungslisteViewModel : UmbuchungslisteViewModel
    {
        private readonly WpDocument _wpDocument;
        
        private bool _hasAccounts;
        private bool _hasGroupedAccounts;

        private List<ApDeckblattRecordVM> _records;
        private List<ApDeckblattAccountVM> _accountsGroup;

        private ApDeckblattUmbuchungslisteViewModel(WpDocument wpDocument, WpFormalfeld formular, 
            List<AccountingRecord> records, List<Account> accounts, CalculatedValue calculatedValue) 
            : base(wpDocument, formular, records, accounts, calculatedValue)
        {
            // The document is also kept here so that FinalAnnualSurplus can read its income sum.
            _wpDocument = wpDocument;
        }

        /// <summary>
        /// HasAccounts and HasGroupedAccounts can be set only from this class or a subclass.
        /// </summary>
        public bool HasAccounts
        {
            get => _hasAccounts; 
            protected set => _hasAccounts = value; 
        }
        
        public bool HasGroupedAccounts
        {
            get => _hasGroupedAccounts; 
            protected set => _hasGroupedAccounts = value; 
        }

        public List<ApDeckblattRecordVM> Records
        {
            get => _records; 
            private set => _records = value;
        }
        
        public List<ApDeckblattAccountVM> GroupedAccounts
        {
            get => _accountsGroup; 
            private set => _accountsGroup = value; 
        }

        public override double FinalAnnualSurplus
        {
            get
            {
                // Stays 0 when there is no document or its income sum is null, and that 0 still
                // goes through the adjustment below.
                var actualAnnualSurplus = 0d;
                
                if (_wpDocument != null)
                {
                    var annualSurplus = _wpDocument.GetIncomeSumme();
                    if (annualSurplus != null) 
                    {
                        actualAnnualSurplus = annualSurplus.Value;
                    }
                }

                actualAnnualSurplus = WithoutAccountingRecordsJahresueberschuss(actualAnnualSurplus);

                return actualAnnualSurplus;
            }
        }
    }
}
