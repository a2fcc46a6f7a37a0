/*
 * Pairs a tab name with its numeric order, both taken from a WpSetting's name and value.
 */
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    class MusterberichtTabOrder
    {
        public int Order { get; set; }
        public string TabName { get; set; }

        public MusterberichtTabOrder()
        {

        }
        public MusterberichtTabOrder(WpSetting wps)
        {
            this.TabName = wps.Name;

            int tmp;
            // A value that is not an integer leaves Order at 0.
            if (int.TryParse(wps.Value, out tmp)) Order = tmp;
        }

        public override string ToString()
        {
            return string.Format("MusterberichtTabOrder // TabName = '{0}' / Order = {1}", TabName, Order);
        }
    }
}
