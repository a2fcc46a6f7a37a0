using System.Windows;

namespace GarlaLio.Konzern.Windows
{
    internal static class VisibilityExtensions
    {
        /// <summary>
        /// The given visibility when the condition holds, else the opposite one (Visible / Collapsed).
        /// </summary>
        public static Visibility IfTrue(this Visibility visibility, bool condition)
        {
            if (condition)
                return visibility;
            return visibility == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}
