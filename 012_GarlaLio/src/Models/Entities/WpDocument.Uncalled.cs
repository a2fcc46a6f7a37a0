namespace GarlaLio.Models.Entities
{
    using MinoTia;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GarlaLio.DataAccess.DataModels.Utils;

    // Kept out of the build: nothing calls these members; they need Ticket.IsTicketItemEnabled and
    // GarlaLio.Constants.DispensedAccountItems, which exist nowhere.
    public partial class WpDocument
    {
        /// <summary>
        /// Order matters: Anlagevermoegen documents numbered (Number, the default document position) 8 to 10 are never job relevant,
        /// even when a value is passed in. Next, number 37 without an enabled ticket item, or a
        /// dispensed account item, is always relevant. Only then is the passed value used, and null
        /// falls back to false.
        /// </summary>
        public bool GetJobRelevantDefault(bool? _jobRelevant = null)
        {
            var locReturn = false;
            if (this.VirtualMappingType == VirtualMappingType.AnlageVermoegen)
            {
                if (this.Number >= 8 && this.Number <= 10)
                {
                    locReturn = false;
                    return locReturn;
                }
            }

            if (this.Number == 37)
            {
                // zinsen aufwand
                if (!Ticket.IsTicketItemEnabled(this))
                {
                    locReturn = true;
                    return locReturn;
                }
            }

            var locAnsatz = this.WpDefaultDocument?.Position;
            if (locAnsatz != null)
            {
                locAnsatz = this.WpDefaultDocument?.Position;
                if (Constants.DispensedAccountItems.Contains(locAnsatz.Value))
                {
                    locReturn = true;
                    return locReturn;
                }
            }

            if (_jobRelevant != null)
            {
                locReturn = _jobRelevant.Value;
            }

            return locReturn;
        }
    }
}
