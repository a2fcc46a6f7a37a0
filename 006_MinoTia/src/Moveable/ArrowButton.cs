/*
 * A Button carrying a Geometry dependency property named Vector, which styles or templates can
 * bind to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MinoTia.Moveable
{
    public class ArrowButton : Button
    {
        public ArrowButton() { }

        public static readonly DependencyProperty VectorProperty = DependencyProperty.Register("Vector", typeof(Geometry), typeof(ArrowButton));

        public Geometry Vector
        {
            get { return (Geometry)GetValue(VectorProperty); }
            set { SetValue(VectorProperty, value); }
        }
    }
}
