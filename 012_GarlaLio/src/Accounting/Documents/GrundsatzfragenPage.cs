using LinqToDB;
using Newtonsoft.Json;
using Cyterix.Wpf.Controls;
using System;
using System.Data.Entity;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaLio.Documents;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.WpSettings;

namespace GarlaLio.Accounting.Documents
{
    /// <summary>
    /// Interaction logic for GrundsatzfragenPage.xaml
    /// </summary>
    public partial class GrundsatzfragenPage
    {
        // Helpers InitPage and CheckBox_ValueChanged call that exist nowhere else; no code shows
        // more of them than their names, so they do only what the names and the callers' comments
        // say.

        /// <summary>Unticks the given box ("the box is reset").</summary>
        private void ResetCheckBox(MinoTia.SynRadioCheckBox checkBox)
        {
            checkBox.IsChecked = false;
        }

        private void ResetPageForGenerateDocuments()
        {
        }

        private void RearrangeGrundsatzfragenTextCom()
        {
        }

        private void LoadAdditionnal()
        {
        }

        private void SetCustomCheckFunction5()
        {
        }

        /// <summary>
        /// Named by the page's XAML (Loaded); the base page hooks its own Loaded handler
        /// (WpBasicPage_Loaded) already, and no code shows more for this one.
        /// </summary>
        private void BasicStuffPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>Options of this page (InitPage reads the extra section's visibility).</summary>
        private GrundsatzfragenPageOptions PageOptions { get; } = new GrundsatzfragenPageOptions();

        /// <summary>Data the page's PDF output rests on (the MicroBilG notes question).</summary>
        private PdfCreationHelpDataSource PdfCreationHelpData { get; } = new PdfCreationHelpDataSource();

        /// <summary>
        /// GroupBox8 holds TypeSelector1: it has a value once a type is chosen (Type is -1 while
        /// none is).
        /// </summary>
        private bool HasGroupBox8Value()
        {
            return TypeSelector1.Type != -1;
        }

        /// <summary>
        /// GroupBox55 holds the start page-number editor: it has a value once a position is chosen
        /// (PagenumberPosition is null while none is).
        /// </summary>
        private bool HasGroupBox55Value()
        {
            return PageNumberStartPositionEditor.PagenumberPosition != null;
        }

        /// <summary>The accounting data the signature box gets: the current annual statement.</summary>
        private object GetAcAccountingData()
        {
            return WpSingleton.Instance.CurrentJahresabschluss;
        }

    }
}
