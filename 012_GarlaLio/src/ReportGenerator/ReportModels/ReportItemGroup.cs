/*
 * Named bucket of report items. The list is created once and cannot be replaced, so callers fill
 * it through ReportItems.
 */
using System.Collections.Generic;

namespace ReportGenerator.ReportModels
{
    public class ReportItemGroup
    {
        private string _name;

        private readonly List<ReportItem> _reportItems = new List<ReportItem>();

        public ReportItemGroup(string name)
        {
            Name = name;
        }

        public string Name
        {
            get => _name;
            set => _name = value;
        }

        public List<ReportItem> ReportItems => _reportItems;
    }
}
