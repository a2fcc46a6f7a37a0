/*
 * Picks the documents for the two asset groups, each returned as a new list: those flagged IsSumAV
 * ordered by OrderAV, and those flagged IsSumUV ordered by OrderUV.
 */
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models.Entities;

namespace GarlaLio.MVVM
{
    public static class WpDocumentsTreeHelpers
    {
        public static List<WpDocument> GetAnlageVermoegen(IEnumerable<WpDocument> documents) => documents.Where(d => d.IsSumAV).OrderBy(d => d.OrderAV).ToList();
        public static List<WpDocument> GetUmlaufVermoegen(IEnumerable<WpDocument> documents) => documents.Where(d => d.IsSumUV).OrderBy(d => d.OrderUV).ToList();
    }

}
