using System.Collections.Generic;
using System.Windows;
using GarlaLio.Models.Entities;

namespace Holders
{
    internal sealed class InstanceHolder0416
    {
        internal static Mandant Tenant;
    }

    internal sealed class InstanceHolder0636
    {
        internal static List<Jahresabschluss> AnnualStatements;
    }

    /// <summary>
    /// Static field defaults to null until assigned; readers must null-check before focusing.
    /// </summary>
    internal sealed class InstanceHolder1246
    {
        internal static IInputElement InputElement;
    }
}
