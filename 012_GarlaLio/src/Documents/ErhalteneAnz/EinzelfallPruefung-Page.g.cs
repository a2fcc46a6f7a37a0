#pragma warning disable 1591

namespace GarlaLio.Documents.ErhalteneAnz {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Shell;
    using MinoTia;
    using GarlaLio.Documents.Helpers;
    using GarlaLio.Documents.Helpers.WpDocumentSignature;
    
    
    /// <summary>
    /// EinzelfallPruefungPage
    /// </summary>
    public partial class EinzelfallPruefungPage : GarlaLio.Documents.EinzelfallPruefungBasicPage {
        
        public EinzelfallPruefungPage() {
            this.InitializeComponent();
        }
    }
}

#pragma warning restore 1591
