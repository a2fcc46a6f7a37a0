/*
 * Converts centimetres to twips (twentieths of a point), truncating: 2.54 cm is 1 inch, 72 points,
 * 1440 twips.
 */
namespace GarlaLio.Extensions.Open_XML_SDK.Helpers
{
    internal class NumberHelper
    {
        public static int Centimeter2Points(double centimeter)
        {
            if (centimeter == 0)
            {
                return 0;
            }

            double inches = centimeter/2.54;
            double points = inches*72;
            double twips = points*20;

            return (int) twips;
        }
    }
}
