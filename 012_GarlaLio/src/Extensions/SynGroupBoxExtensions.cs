/*
 * Checks whether a SynGroupBox's runtime type name equals StringExtensions.FreieFrageString.
 */
using MinoTia;
using System.Windows;

namespace GarlaLio.Extensions
{
    public static class SynGroupBoxExtensions
    {
        public static bool IsFreiFrageGroupBox(DependencyObject obj)
            => (obj as SynGroupBox).IsFreiFrage();

        public static bool IsFreiFrage(this SynGroupBox thisGroupBox)
        {
            var isFreiFrage = false;
            if (!(thisGroupBox is null))
            {
                var type = thisGroupBox.GetType();
                // Type.ToString gives the full type name, so a subclass with another name does not
                // match.
                isFreiFrage = type.ToString().Equals(StringExtensions.FreieFrageString);
            }
            return isFreiFrage;
        }
    }
}
