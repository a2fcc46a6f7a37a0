using System;
using System.Windows;
using log4net;

namespace GarlaLio.Converters {
    /// <summary>
    /// Конвертирует строки в различные типы
    /// </summary>
    public static class WpStringConverter {


        private static readonly char[] _percentagesSplitter = { '%', ' ' };


        /// <summary>
        /// Преобразует % в процентную долю
        /// </summary>
        /// <param name="aPercentString">строка должны оканчиваться знаком % (если строка некорректная то результат 0)</param>
        /// <returns></returns>
        public static double PercentStringToDouble(string aPercentString) {

            double vResult = 0.0;

            if (String.IsNullOrWhiteSpace(aPercentString))
                return vResult;

            // Keeps only the text before the first '%' or space. For example, "25 %" becomes "25"
            // and gives 0.25, but " 25%" becomes "" and gives 0.
            string vText = aPercentString.Split(_percentagesSplitter)[0];

            if (vText != "0" && vText != "") {
                // TryParse uses the current culture, so the decimal separator depends on the
                // machine's locale.
                if(Double.TryParse(vText, out vResult) && vResult != 0.0) {
                    vResult = vResult / 100;
                }
                else {
                    vResult =  0;
                }
            }
            else {
                vResult = 0;
            }
            

            return vResult;
        }
    }
}
