using System.Windows.Controls;
using GarlaLio.Models.Entities;
using MinoTia.Moveable;
using System;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Linq;

namespace GarlaLio.Accounting.Reports.Musterbericht
{
    /// <summary>
    /// Interaction logic for AnlagenverzeichnisPage.xaml
    /// </summary>
    public partial class AnlagenverzeichnisPage : GarlaLio.Documents.MusterberichtSubBasicPage
    {
    }
}
