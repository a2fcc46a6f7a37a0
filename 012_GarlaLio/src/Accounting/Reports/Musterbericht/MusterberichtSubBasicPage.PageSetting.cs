/*
 * Leaves the page class empty here and defines PageSetting, a small holder that turns a WpSetting
 * into a tab name and a numeric order, with a display string of both.
 */
using System.Linq;
using GarlaLio.Documents;
using MinoTia;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
    }
}

namespace Holders
{
    internal class PageSetting
    {
        public PageSetting()
        {
        }

        public PageSetting(GarlaLio.Models.Entities.WpSetting single)
        {
            this.TabName = single.Name;
            int order;
            // When Value isn't an integer, Order keeps its default of 0.
            if (int.TryParse(single.Value, out order))
                this.Order = order;
        }

        public int Order { get; set; }
        public string TabName { get; set; }

        public override string ToString()
        {
            // For example, Order 3 and TabName "Bilanz" give "#3 - Bilanz".
            return string.Format("#{0} - {1}", this.Order, this.TabName);
        }
    }
}
