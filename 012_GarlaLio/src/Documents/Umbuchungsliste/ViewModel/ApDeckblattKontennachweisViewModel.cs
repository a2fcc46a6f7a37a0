/*
 * Holds account-list values for the document: the account list, whether accounting records exist,
 * and two stored sums. Once a document is set, the getters for those sums flip their sign and pass
 * them through ToWaehrung. The difference property subtracts the second sum from the first and
 * counts a missing sum as zero.
 */
using System.Collections.Generic;
using GarlaLio.Models.Entities;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    public class ApDeckblattKontennachweisViewModel
    {
        private WpDocument _document;

        private bool? _hasAccounts;

        private bool _hasAccountingRecords;
        
        private List<Account> _accounts;

        private double? _saldoE;
        private double? _saldoV;

        private ApDeckblattKontennachweisViewModel()
        {
        }
        
        private WpDocument Document
        {
            get => _document;
            set => _document = value; 
        }
        
        public List<Account> Accounts
        {
            get => _accounts; 
            set => _accounts = value;
        }
        
        public bool HasAccountingRecords
        {
            get => _hasAccountingRecords; 
            set => _hasAccountingRecords = value; 
        }

        /// <summary>
        /// The label follows HasAccountingRecords: true gives "Saldo", false gives "Bilanzsumme".
        /// </summary>
        public string SumLabel  => HasAccountingRecords ? "Saldo" : "Bilanzsumme";
            
        public double? DocumentSumWithoutAccountingRecords
        {
            get
            {
                // With no document, or no stored value, the raw _saldoE comes back unsigned; with
                // a document, a stored 250 becomes ToWaehrung of -250.
                if (_saldoE != null && Document != null)
                {
                    var saldo = _saldoE;

                    var sum = saldo * -1;

                    return sum.ToWaehrung(Document.GetWaehrung());
                }

                return _saldoE;
            }
            set => _saldoE = value;
        }

        public double? PreviousDocumentSumWithAccountingRecords
        {
            get
            {
                if (_saldoV != null && Document != null)
                {
                    var saldo = _saldoV;

                    // das Sign muss * -1 laufen, da in Balance noch der Anfangsbestand 
                    // der Anlagen nicht drin ist 
                    var sum = saldo * -1;

                    return sum.ToWaehrung(Document.GetWaehrung());
                }

                return _saldoV;
            }
            set => _saldoV = value;
        }

        /// <summary>
        /// Both getters apply the sign flip first, so getter values of -250 and -100 give -150; a
        /// null getter counts as 0.
        /// </summary>
        public double DocumentSumWithoutAccountingRecordsDifference =>
            DocumentSumWithoutAccountingRecords.GetValueOrDefault() - PreviousDocumentSumWithAccountingRecords.GetValueOrDefault();
    }
}
