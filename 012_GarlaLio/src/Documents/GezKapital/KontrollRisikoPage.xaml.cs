using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;
using GarlaLio.Documents.Helpers;
using GarlaLio.Documents.Helpers.WpDocumentSignature;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using System;

namespace GarlaLio.Documents.GezKapital
{
    public partial class KontrollRisikoPage : KontrollRisikoBasicPage
    {
        public KontrollRisikoPage()
        {
            InitializeComponent();
        }
    }
}
