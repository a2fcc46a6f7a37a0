using System.Collections.Generic;
using System.Linq;
using System.Windows;

using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    public partial class MusterberichtSubBasicPage : WpBasicPage
    {
    }
}
