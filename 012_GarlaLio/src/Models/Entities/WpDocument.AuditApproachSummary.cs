using System.Collections.Generic;
using System.Linq;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class WpDocument
    {
        // The book value, the kind of audit and the remark the summary of the audit approach shows; no column holds
        // them and nothing sets them.
        [NotColumn] public double? worksize { get; set; }

        [NotColumn] public int Pruefungsart { get; set; }

        [NotColumn] public string Bemerkung { get; set; }

        /// <summary>
        /// Confirmed: the document's form fields are all approved, as IsFinished asks them all to be finished; a
        /// document with no form field of its own is not confirmed.
        /// </summary>
        public bool IsBestaetigt(IEnumerable<WpFormalfeld> formalfelder)
        {
            List<WpFormalfeld> fvList = formalfelder.Where(x => MatchesFormalfeld(x)).ToList();
            return fvList.Any() && fvList.All(x => x.IsApproved);
        }
    }
}
