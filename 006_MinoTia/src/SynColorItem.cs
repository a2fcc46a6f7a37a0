/*
 * A menu item that stands for one colour and shows it as a 15×15 square icon in that colour.
 */
using System.Windows.Controls;
using System.Windows.Media;

namespace MinoTia
{
    public class SynColorItem : MenuItem
    {
        public SynColorItem()
        {
        }

        Color _color = Colors.Black;
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
                // The swatch is built only while no icon is set. A later Color value changes the
                // stored colour but leaves the existing swatch's brush as it was.
                if (this.Icon == null)
                {
                    Icon = new Canvas()
                    {
                        Background = new SolidColorBrush(value),
                        HorizontalAlignment=System.Windows.HorizontalAlignment.Center,
                        VerticalAlignment=System.Windows.VerticalAlignment.Center,
                        Width=15,
                        Height=15
                    };
                }
            }
        }
    }

}
