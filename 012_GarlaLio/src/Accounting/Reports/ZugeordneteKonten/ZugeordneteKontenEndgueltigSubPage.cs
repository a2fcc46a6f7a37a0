/*
 * Fills every tab of ZugeordneteKontenEndgueltigMainPage and overrides only WithAccountingRecords,
 * which is true when a fixed embedded flag is nonzero.
 */
using GarlaLio.Helpers;

namespace GarlaLio.Accounting.Reports.ZugeordneteKonten
{
    public class ZugeordneteKontenEndgueltigSubPage : ZugeordneteKontenSubPage
    {
        #region Override - Properties 

        protected override bool WithAccountingRecords
        {
            get { return Holders.EmbeddedData.ReadInt32(94648) != 0; }
        }

        #endregion // Override - Properties 
    }
}
