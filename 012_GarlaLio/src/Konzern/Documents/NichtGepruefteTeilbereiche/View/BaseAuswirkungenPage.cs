/*
 * An abstract base for WPF report pages that binds the page to itself, prints in landscape and
 * then calls LoadPage during InitPage. It keeps a list of WpDocument records loaded through
 * LinqToDB, plus an optional scroll viewer used by the mouse-wheel handler. Saving runs the base
 * save first and then publishes an AuswirkungenChangedEvent carrying the current document's name.
 * Shared event handlers commit text box input on focus loss, bring selected tree items into view
 * and scroll one line per wheel notch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using LinqToDB;
using Syncfusion.DocIO.DLS;
using GarlaLio.Documents;
using GarlaLio.Interface.Constants;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.View
{
    public abstract class BaseAuswirkungenPage : CustomizableReport
    {
        #region PROPERTIES
        /// <summary>
        /// Documents of the annual report. This stays null until InitializePage or a subclass
        /// assigns it.
        /// </summary>
        protected List<WpDocument> _currentDocuments;
        /// <summary>
        /// Set by InitializeScrollArea. It remains null when no matching element is found.
        /// </summary>
        protected ScrollViewer? baseScrollArea;
        #endregion
        #region SETUP
        public BaseAuswirkungenPage() : base()
        {
        }
        public override void InitPage()
        {
            // Runs before LoadPage so the data context and print orientation are in place when
            // loading starts.
            InitializeAuswirkungenPage();
            LoadPage();
        }

        protected void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox &&
                textBox.GetBindingExpression(TextBox.TextProperty) is { } textboxBindingExpression)
            {
                // Pushes the typed text to the bound source as soon as focus leaves, whatever the
                // binding's own update trigger is.
                textboxBindingExpression.UpdateSource();
            }
        }
        protected void TreeViewItem_OnSelected(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is TreeViewItem treeViewItem)
            {
                // Display mode renders the selected item's text with pixel-aligned glyphs.
                TextOptions.SetTextFormattingMode(treeViewItem, TextFormattingMode.Display);
            }

            if (e.OriginalSource is TreeViewItem tvi)
            {
                var size = tvi.RenderSize;
                // An item that has not been laid out yet reports a 0x0 size, and scrolling it into
                // view is skipped.
                if (size != default(Size))
                {
                    tvi.BringIntoView();
                }
            }
        }
        protected void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marked handled even when no scroll viewer is found, so the default wheel scrolling
            // never runs. Each notch therefore moves exactly one line.
            e.Handled = true;

            // Falls back to baseScrollArea when the event comes from an element that is not a
            // ScrollViewer.
            var scrollViewer = (sender as ScrollViewer) ?? baseScrollArea;

            if (scrollViewer != null)
            {
                // A positive delta means the wheel turned away from the user. A delta of zero
                // scrolls down.
                if (e.Delta > 0)
                {
                    scrollViewer.LineUp();
                }
                else
                {
                    scrollViewer.LineDown();
                }
            }
        }
        #endregion
        #region LOAD
        private void LoadDocumentValues(WpSoftDatabase db)
        {
            // Documents already loaded take precedence. Otherwise the five default-document ids
            // are tried in order, and the first query returning any rows wins.
            List<WpDocument>? documents = _currentDocuments;

            if (documents == null || documents.Count() == 0)
            {
                documents = db.WpDocuments
                    .LoadWith(x => x.WpDefaultDocument)
                    .Where(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.NegativesKapitalKommanditisten)
                    .ToList();
            }

            if (documents == null || documents.Count() == 0)
            {
                documents = db.WpDocuments.LoadWith(x => x.WpDefaultDocument)
                    .Where(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.NegativesKapitalPhg)
                    .ToList();
            }

            if (documents == null || documents.Count() == 0)
            {
                documents = db.WpDocuments
                   .LoadWith(x => x.WpDefaultDocument)
                   .Where(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv)
                   .ToList();
            }
            if (documents == null || documents.Count() == 0)
            {
                documents = db.WpDocuments
                   .LoadWith(x => x.WpDefaultDocument)
                   .Where(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv)
                   .ToList();
            }
            if (documents == null || documents.Count() == 0)
            {
                documents = db.WpDocuments
                   .LoadWith(x => x.WpDefaultDocument)
                   .Where(x => x.WpDefaultDocumentId == WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragAktiv)
                   .ToList();
            }
            // Merges the found documents into _currentDocuments, adding only those not already
            // present by Equals.
            foreach (WpDocument document in documents)
            {
                if (!_currentDocuments.Any(ca => ca.Equals(document)))
                    _currentDocuments.Add(document);
            }
        }

        private void EnsureDocuments()
        {
            // Drops null entries so later code can iterate the list without null checks.
            _currentDocuments.RemoveAll(x => x == null);
        }

        /// <summary>
        /// Loads the documents of the page's annual report, which the view model builds its trees
        /// from (the balance-sheet and profit-and-loss documents and the positions below them).
        /// </summary>
        protected void InitializePage()
        {
            using var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString());
            // Selects every document whose JahresabschlussId matches that of WpDocument, loading
            // each document's WpDefaultDocument along with it.
            _currentDocuments = db.WpDocuments
                .LoadWith(x => x.WpDefaultDocument)
                .Where(x => x.JahresabschlussId == WpDocument.JahresabschlussId)
                .ToList();
            EnsureDocuments();
        }
        #endregion

        #region SAVE
        public override void SavePage()
        {
            // The event is published only after base.SavePage returns. If the base save throws, no
            // event is sent.
            base.SavePage();
            SaveAuswirkungenData();
        }
        #endregion
        #region DATA
        private void SaveAuswirkungenData()
        {
            AuswirkungenChangedEvent e = new AuswirkungenChangedEvent();
            // Listeners receive only the document's name as Type.
            e.Type = WpDocument.Name;
            AuswirkungenChangedEvent @event = e;
            EventAggregator.GetEvent<AuswirkungenChangedEvent>().Publish(@event);
        }
        #endregion
        #region GUI UTIL
        protected void InitializeScrollArea(string scrollAreaName = "baseScrollArea")
        {
            // The cast yields null if the named element is missing or is not a ScrollViewer.
            baseScrollArea = FindName(scrollAreaName) as System.Windows.Controls.ScrollViewer;
        }

        protected void InitializeAuswirkungenPage()
        {
            // Bindings in the page's XAML resolve against the page's own properties.
            DataContext = this;
            PrintOptions.Orientation = PageOrientation.Landscape;
        }
        #endregion
    }
}
