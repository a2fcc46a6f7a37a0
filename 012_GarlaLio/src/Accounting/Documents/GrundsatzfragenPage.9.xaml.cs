using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using MinoTia;
using GarlaLio.Documents;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;
using GarlaLio.Services;

namespace GarlaLio.Accounting.Documents {
    public partial class GrundsatzfragenPage : FirmaBasicPage {
        
    }
}
