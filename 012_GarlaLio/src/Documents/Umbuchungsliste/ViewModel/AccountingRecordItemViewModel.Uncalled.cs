using System.Linq;

namespace GarlaLio.Documents.Umbuchungsliste.ViewModel
{
    // Moved verbatim: nothing reads PositionEffect (no view binds it); it needs IsAnnualSurplus,
    // IsSourceAccountMultiple, AccountingRecord.EffectKey and Account.EffectKey, which exist nowhere.
    public partial class AccountingRecordItemViewModel
    {
        /// <summary>
        /// A value is returned only for annual-surplus entries whose source is used more than once;
        /// otherwise it is null. When the record has no effect key, the key of the first global
        /// account that has one is used instead.
        /// </summary>
        public double? PositionEffect
        {
            get
            {
                if ( IsAnnualSurplus
                  && IsSourceAccountMultiple
                   )
                {
                    var effectKey = _accountingRecord.EffectKey;

                    if ( string.IsNullOrEmpty( effectKey ) )
                    {
                        var account = AllAccountsGlobal.FirstOrDefault( x => !string.IsNullOrEmpty( x.EffectKey ) );

                        if ( account != null )
                        {
                            effectKey = account.EffectKey;
                        }
                    }

                    return _accountingRecord.GetPositionEffect( effectKey );
                }

                var tt = default( double? );

                return tt;
            }
        }
    }
}
