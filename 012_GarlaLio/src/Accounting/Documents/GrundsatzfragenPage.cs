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

    }
}
