using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using GarlaLio.Interface;

namespace GarlaLio.Models.Entities
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// True when the program runs under a debugger, as on a developer's machine.
        /// </summary>
        public static bool IsDevMachine => Debugger.IsAttached;

        /// <summary>
        /// The value with the sign its balance-sheet type shows: as booked (Original), negated
        /// (Negated) or always positive (Absolute); no value counts as 0.
        /// </summary>
        public static double CurrencyFormatIsPositive(this double? value, WpBilanzAccountType accountType)
        {
            var result = value.GetValueOrDefault();
            switch (accountType)
            {
                case WpBilanzAccountType.Negated:
                    return -result;
                case WpBilanzAccountType.Absolute:
                    return Math.Abs(result);
                default:
                    return result;
            }
        }

        /// <summary>
        /// The given day, month and year at the time of day of date.
        /// </summary>
        public static DateTime SetDate(this DateTime date, int day, int month, int year)
        {
            return new DateTime(year, month, day) + date.TimeOfDay;
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }
    }
}
