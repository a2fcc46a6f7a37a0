/*
 * Attached property that pins a FlowDocument's PagePadding to a chosen value. Setting it copies
 * the value into the document and subscribes to the document's own PagePadding changes. When
 * anything else overwrites the padding, PaddingChanged puts the attached value back.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;

namespace GarlaLio.Extensions
{
    public static class FlowDocumentPagePadding
    {
        public static readonly DependencyProperty PagePaddingProperty =
            DependencyProperty.RegisterAttached("PagePadding", typeof(Thickness), typeof(FlowDocumentPagePadding),
            new PropertyMetadata(new Thickness(0), PagePaddingChanged));

        public static Thickness GetPagePadding(DependencyObject obj) => (Thickness)obj.GetValue(PagePaddingProperty);


        public static void SetPagePadding(DependencyObject obj, Thickness value) => obj.SetValue(PagePaddingProperty, value);


        private static void PagePaddingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var doc = d as FlowDocument;
            // On any target other than a FlowDocument the attached value is stored but nothing is
            // applied.
            if (doc is null)
                return;

            var descr = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
            // Removing first keeps a single subscription per document however often the value
            // changes, and keeps the assignment below from raising PaddingChanged.
            descr.RemoveValueChanged(doc, PaddingChanged);

            doc.PagePadding = (Thickness)e.NewValue;

            descr.AddValueChanged(doc, PaddingChanged);
        }

        public static void PaddingChanged(object s, EventArgs e)
        {
            var doc = (FlowDocument)s;

            doc.PagePadding = GetPagePadding(doc);
        }
    }
}
