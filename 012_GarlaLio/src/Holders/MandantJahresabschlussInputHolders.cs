/*
 * Three sealed classes each hold one static field, sharing a tenant, a list of annual statements
 * and an input element across the process.
 */
using System.Collections.Generic;
using System.Windows;
using GarlaLio.Models.Entities;

namespace Holders
{
    internal sealed class DatentransferMandantHolder
    {
        /// <summary>
        /// Stays null until some code assigns it; the other two fields behave the same.
        /// </summary>
        internal static Mandant Tenant;
    }

    internal sealed class JahresabschlussListHolder
    {
        internal static List<Jahresabschluss> AnnualStatements;
    }

    internal sealed class InputElementHolder
    {
        internal static IInputElement InputElement;
    }
}
