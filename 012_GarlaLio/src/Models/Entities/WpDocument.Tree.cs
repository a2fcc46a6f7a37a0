using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    public partial class WpDocument
    {
        /// <summary>
        /// The node kind (GarlaLio.MVVM.Trees.WpTreeDocumentType) the job-planning balance tree sorts
        /// its documents by (WpTree.LoadAuftragsplanungTree); no column holds it and nothing sets it.
        /// </summary>
        [NotColumn] public int? NodeType { get; set; }

        /// <summary>
        /// The precision rank WpDocTreeItem groups stored sibling documents by when it renumbers a
        /// tree level; no column holds it and nothing sets it.
        /// </summary>
        [NotColumn] public int DecimalPrecision { get; set; }
    }
}
