#pragma warning disable 1591

namespace GarlaLio.Documents.FertigeErzeugnisse {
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
    using GarlaLio.Documents;
    using GarlaLio.Documents.FertigeErzeugnisse;
    using GarlaLio.Documents.Helpers;
    using GarlaLio.Documents.Helpers.WpDocumentSignature;
    
    
    /// <summary>
    /// KontrollRisikoPage
    /// </summary>
    public partial class KontrollRisikoPage : GarlaLio.Documents.KontrollRisikoBasicPage {
        
        public KontrollRisikoPage() {
            this.InitializeComponent();
        }
    }
}

#pragma warning restore 1591
