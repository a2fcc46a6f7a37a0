/*
 * Converts an integer from 1 to 3999 into a Roman numeral string for report view models, using a
 * lookup table of the symbol groups for each decimal place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GarlaLio.Models.Entities;

namespace GarlaLio.Reports.ReportViewModels
{
    public abstract partial class AbstractReportViewModel : IReportViewModel
    {
        /// <summary>
        /// Gets the roman letter.
        /// </summary>
        /// <param name="digit">The digit.</param>
        /// <returns>System.String.</returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        protected string GetRomanLetter(int digit)
        {
            // Values of zero or below and of 4000 or above are rejected, so only 1 through 3999
            // reach the conversion.
            if (0 >= digit || digit >= 4000) throw new ArgumentOutOfRangeException(nameof(digit));
            if (digit == 0) return "N";

            StringBuilder result = new StringBuilder();
            if (digit < 0)
            {
                result.Append('-');
                digit *= -1;
            }

            // Row is the decimal place (0 ones, 1 tens, 2 hundreds, 3 thousands) and column is
            // that place's digit, so each cell holds the finished symbol group.
            string[,] letters = new string[4, 10];
            letters[0, 0] = ""; letters[0, 1] = "I"; letters[0, 2] = "II"; letters[0, 3] = "III"; letters[0, 4] = "IV";
            letters[0, 5] = "V"; letters[0, 6] = "VI"; letters[0, 7] = "VII"; letters[0, 8] = "VIII"; letters[0, 9] = "IX";
            letters[1, 0] = ""; letters[1, 1] = "X"; letters[1, 2] = "XX"; letters[1, 3] = "XXX"; letters[1, 4] = "XL";
            letters[1, 5] = "L"; letters[1, 6] = "LX"; letters[1, 7] = "LXX"; letters[1, 8] = "LXXX"; letters[1, 9] = "XC";
            letters[2, 0] = ""; letters[2, 1] = "C"; letters[2, 2] = "CC"; letters[2, 3] = "CCC"; letters[2, 4] = "CD";
            letters[2, 5] = "D"; letters[2, 6] = "DC"; letters[2, 7] = "DCC"; letters[2, 8] = "DCCC"; letters[2, 9] = "CM";
            letters[3, 0] = ""; letters[3, 1] = "M"; letters[3, 2] = "MM"; letters[3, 3] = "MMM"; letters[3, 4] = "MMMM";
            letters[3, 5] = "MMMMM"; letters[3, 6] = "MMMMMM"; letters[3, 7] = "MMMMMMM"; letters[3, 8] = "MMMMMMMM"; letters[3, 9] = "MMMMMMMMM";

            // Walks the places from thousands down to ones, keeping iLev and row j in step.
            int iLev = 1000;
            int j = 3;
            while (iLev > 0)
            {
                // For example, 1994 gives M, then 994 gives CM, 94 gives XC and 4 gives IV,
                // producing MCMXCIV.
                int i = digit / iLev;
                result.Append(letters[j, i]);
                // Removes the handled place so the next, smaller divisor sees only the lower
                // digits.
                digit -= i * iLev;
                iLev /= 10;
                j -= 1;
            }

            return result.ToString();
        }

    }
}
