namespace MinoTia
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Interactivity;
    using System.Windows.Documents;

    /// <summary>
    /// The syn text block.
    /// </summary>
    public class SynTextBlock : TextBlock
    {
        #region constructor

        public SynTextBlock()
        {
            // Takes the implicit TextBlock style, since a derived type would otherwise look for a
            // style keyed on SynTextBlock.
            this.SetResourceReference(FrameworkElement.StyleProperty, typeof(TextBlock));
            this.Loaded += SynTextBlock_Loaded;
        }
        #endregion constructor

        #region dependency properties (GetXXX, SetXXX und Property-Definitionen)
        /// <summary>
        /// Initializes static members of the <see cref="SynTextBlock"/> class.
        /// </summary>
        static SynTextBlock()
        {
            // Registered as attached properties so they can be set on Run, Span and other
            // TextElement inlines rather than on the text block itself.
            ValidFromProperty =
                DependencyProperty.RegisterAttached("ValidFrom", typeof(DateTime), typeof(SynTextBlock), new FrameworkPropertyMetadata { DefaultValue = DateTime.MinValue });
            ValidToProperty =
                DependencyProperty.RegisterAttached("ValidTo", typeof(DateTime), typeof(SynTextBlock), new FrameworkPropertyMetadata { DefaultValue = DateTime.MaxValue });
            // The default is read once, when the type is first initialized, and is not refreshed
            // later; inlines without their own ReferenceDate are compared against that moment.
            ReferenceDateProperty =
                DependencyProperty.RegisterAttached("ReferenceDate", typeof(DateTime), typeof(SynTextBlock), new FrameworkPropertyMetadata { DefaultValue = DateTime.Now });
        }

        #region ValidFrom
        /// <summary>
        /// The valid from property.
        /// </summary>
        public static readonly DependencyProperty ValidFromProperty;

        #endregion ValidFrom

        #region ValidTo
        /// <summary>
        /// The valid to property.
        /// </summary>
        public static readonly DependencyProperty ValidToProperty;         
        #endregion ValidTo
        
        #region ReferenceDate
        /// <summary>
        /// The Referencedate property.
        /// </summary>
        public static readonly DependencyProperty ReferenceDateProperty;

        #endregion ReferenceDate
        #endregion dependency properties (GetXXX, SetXXX und Property-Definitionen)

        private void SynTextBlock_Loaded(object sender, RoutedEventArgs e)
        {
            // Filtering runs only once, on Loaded; inlines added or dates changed afterwards are
            // not filtered again.
            HandleItems(this.Inlines);
        }

        #region dependency propreties (non-static wrapper functions)
        /// <summary>
        /// The get valid from.
        /// </summary>
        /// <param name="tel">
        /// The tel.
        /// </param>
        /// <returns>
        /// The <see cref="DateTime"/>.
        /// </returns>
        public DateTime GetValidFrom(TextElement tel)
        {
            return (DateTime)tel.GetValue(ValidFromProperty);
        }

        /// <summary>
        /// The set valid from.
        /// </summary>
        /// <param name="tel">
        /// The tel.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetValidFrom(TextElement tel, DateTime value)
        {
            tel.SetValue(ValidFromProperty, value);
        }

        /// <summary>
        /// The get valid to.
        /// </summary>
        /// <param name="tel">
        /// The tel.
        /// </param>
        /// <returns>
        /// The <see cref="DateTime"/>.
        /// </returns>
        public DateTime GetValidTo(TextElement tel)
        {
            DateTime validTo = (DateTime)tel.GetValue(ValidToProperty);
            // Widens ValidTo to the last second of its day, so a part valid to 2020-03-05 00:00
            // still shows at 2020-03-05 14:30. Milliseconds are dropped, so a reference date of
            // 23:59:59.500 on that day counts as after it.
            return new DateTime(validTo.Year, validTo.Month, validTo.Day, 23, 59, 59);
        }

        /// <summary>
        /// The set valid to.
        /// </summary>
        /// <param name="tel">
        /// The tel.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetValidTo(TextElement tel, DateTime value)
        {
            tel.SetValue(ValidToProperty, value);
        }

        /// <summary>
        /// The get Referencedate.
        /// </summary>
        /// <param name="tel">
        /// The tel.
        /// </param>
        /// <returns>
        /// The <see cref="DateTime"/>.
        /// </returns>
        public DateTime GetReferenceDate(TextElement tel)
        {
            return (DateTime)tel.GetValue(ReferenceDateProperty);
        }

        /// <summary>
        /// The set Referencedate.
        /// </summary>
        /// <param name="tel">
        /// The tel.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        public static void SetReferenceDate(TextElement tel, DateTime value)
        {
            tel.SetValue(ReferenceDateProperty, value);
        }
        #endregion dependency propreties (non-static wrapper functions)

        #region Private Implementation
        /// <summary>
        /// Removes inlines from the live collection, so hidden parts are gone for good and are not
        /// restored if the dates later change.
        /// </summary>
        private void HandleItems<T>(ICollection<T> items) where T : TextElement
        {
            // Walks from the last inline to the first so that removing an item does not shift the
            // positions still to be visited.
            for (int i = items.Count; i > 0; i--)
            {
                T item = items.ElementAt(i - 1);
                DateTime refDate = GetReferenceDate(item);
                // An inline stays only when ValidFrom <= reference date <= end of the ValidTo day;
                // with the defaults (MinValue, MaxValue) only the reference date decides.
                if (refDate <  GetValidFrom(item) || refDate > GetValidTo(item))
                    items.Remove(item);
            }
        }
        #endregion Private Implementation
    }
}
