/*
 * Code-behind for a WPF page that reports its result whenever any of its SynRadioCheckBox controls
 * changes. InitPage subscribes every such control found among the page's logical children to one
 * handler, which calls RaiseResultChangedEvent, then calls it once itself.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using MinoTia;
using System.Windows;
using GarlaLio.Documents.Helpers;
using GarlaLio.Models.Entities;
using GarlaLio.Helpers;
using GarlaLio.DataAccess;
using Beispiel1                  = System.Windows.Documents.Paragraph;
using Beispiel2                  = System.Windows.Documents.Run;
using Beispiel3                  = System.Windows.Documents.Bold;
using Beispiel4                  = System.Windows.Documents.LineBreak;
using Beispiel5                  = System.Windows.Media.Brushes;
using GarlaLio.Interface.Constants;
using System.Windows.Documents;

namespace GarlaLio.Documents
{    
    public partial class AbschliessendesPruefungsurteilPage : WpBasicPage
    {
        #region Konstruktor

        public AbschliessendesPruefungsurteilPage()
        {
            InitializeComponent();
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Erstellt die Seite
        /// </summary>
        public override void InitPage()
        {
            base.InitPage();

            // Handlers are added with +=, so calling InitPage a second time would subscribe each
            // box again and raise the event twice per change.
            UIHelper.FindLogicalChildren<SynRadioCheckBox>(this)
                .ToList()
                .ForEach(X => X.ValueChanged += CheckBox_ValueChanged);

            // Reports the initial selection without waiting for the first user change.
            RaiseResultChangedEvent();
        }


        /// <summary>
        /// Eine Auswahl wurde geändert. Das muss an die Seiten weitergegeben werden
        /// </summary>
        private void CheckBox_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Ignores sender and arguments, so every box triggers the same notification.
            RaiseResultChangedEvent();
        }

        #endregion

    }
}
