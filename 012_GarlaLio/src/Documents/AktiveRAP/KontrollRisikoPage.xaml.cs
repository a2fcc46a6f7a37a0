/*
 * Code-behind for a WPF page deriving from KontrollRisikoBasicPage, whose constructor adds nothing
 * beyond loading its XAML layout.
 */
using System;
using GarlaLio.Documents.Helpers.WpDocumentSignature;

using static System.String;

#pragma warning disable 1591

namespace GarlaLio.Documents.AktiveRAP
{
    /// <summary>
    /// Interaction logic for KontrollRisikoPage.xaml
    /// </summary>
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
