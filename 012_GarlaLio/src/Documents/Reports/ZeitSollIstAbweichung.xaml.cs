/*
 * Code-behind for the time target-versus-actual deviation report page, which only loads its
 * XAML-defined content in the constructor.
 */
using MinoTia;
using System;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using GarlaLio.Interface;
using GarlaLio.MVVM;
using GarlaLio.MVVM.View;
using GarlaLio.Models;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using GarlaLio.Models.Entities;
using GarlaLio.DataAccess;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using GarlaLio.Documents.Reports.Positionssuche;
using DocumentFormat.OpenXml.Wordprocessing;

namespace GarlaLio.Documents.Reports
{
	public partial class ZeitSollIstAbweichung : WpBasicPageWrapper
	{

        private WpDocumentsTree DocumentTypeTree;

        public ZeitSollIstAbweichung()
        {
            // Loads the XAML markup, so named elements declared there stay null until this call
            // has run.
            this.InitializeComponent();
        }
    }
}
