/*
 * Builds a page wrapper whose content is a new instance of user control T.
 */
using System;
using System.Windows.Controls;

namespace GarlaLio.MVVM.View {
    public class WpBasicPageWrapper<T> : WpBasicPageWrapper where T : UserControl {
        public WpBasicPageWrapper() {
            // T needs a public parameterless constructor, or construction throws.
            Content = Activator.CreateInstance<T>();
        }
    }
}
