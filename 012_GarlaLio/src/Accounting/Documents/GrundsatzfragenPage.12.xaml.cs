using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Controls;

using LinqToDB;

using MinoTia;

using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Extensions;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaction logic for GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage : FirmaBasicPage
    {
    }
}
