/*
 * Code-behind for the KontrollRisikoPage view; the constructor loads the markup-defined content,
 * and other behaviour comes from its base page.
 */
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Extensions;

namespace GarlaLio.Documents.PrueffeldUserdefined
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
