namespace GarlaLio.Documents.Umbuchungsliste.ViewModel {
    // Moved verbatim: nothing reads PositionEffect (no view binds it); it needs AccountingRecord.Konto,
    // Account.AccountNumber and AssetMap.GetKontoEffect, which exist nowhere.
    public partial class MyAccount {
        public double? PositionEffect {
            get {
                if (myAccRecordItemViewModel.AccountingRecord != null && Connection != null) {
                    var targetconto = myAccRecordItemViewModel.AccountingRecord.Konto;
                    if (string.IsNullOrEmpty(targetconto)) {
                        // Falls back to this row's own account number when the record has no
                        // Konto; this needs Target to be set.
                        targetconto = target.AccountNumber;
                    }
                    return AssetMap.GetKontoEffect(Connection, targetconto);
                }
                return default;
            }
        }

    }
}
