using System;
using System.Linq;
using System.Windows.Controls;
using GarlaLio;
using GarlaLio.Controls;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models;
using GarlaLio.Models.Entities;

namespace Holders
{
    // Proxies of Windows/CreateJahresabschlu_Window.xaml.cs (new year-end window), each the plain call it stands for.

    internal sealed class ServiceHolder060
    {
        internal static void Invoke(ComboBox comboBox, string path) { comboBox.DisplayMemberPath = path; }
    }

    internal sealed class MandantListHolder
    {
        internal static IQueryable<Mandant> Invoke(WpSoftDatabase db, bool withJaps) { return db.AllMandants(withJaps); }
    }

    /// <summary>
    /// Selects the combo box item with the given key (the items are entities; the combo box has no SelectedValuePath).
    /// </summary>
    internal sealed class SelectedItemSetter
    {
        internal static void Invoke(ComboBox comboBox, Guid id) { comboBox.SelectedItem = comboBox.Items.OfType<IEntity>().FirstOrDefault(item => item.Id == id); }
    }

    internal sealed class Holder0974
    {
        internal static DateTime? Invoke(Jahresabschluss jahresabschluss) { return jahresabschluss.Stichtag; }
    }

    internal sealed class StaticHolder1294
    {
        internal static DateTime Invoke(ref DateTime date, int years) { return date.AddYears(years); }
    }

    internal sealed class ProtectedHolder105
    {
        internal static void Invoke(WpDatePicker datePicker, DateTime? date) { datePicker.SelectedDate = date; }
    }

    internal sealed class Inkwell
    {
        internal static void Invoke(WpDatePicker datePicker, DateTime? date) { datePicker.DisplayDateStart = date; }
    }

    internal sealed class Holder3
    {
        internal static void Invoke(WpDatePicker datePicker, DateTime? date) { datePicker.DisplayDateEnd = date; }
    }

    internal sealed class SingletonHolder0612
    {
        internal static string Invoke(WpSingleton context) { return context.CurrentModeLabel; }
    }

    internal sealed class SingletonHolder0893
    {
        internal static bool Invoke(WpDatePicker datePicker) { return datePicker.SelectedDateIsValid; }
    }

    internal sealed class SelectedMandantSetter
    {
        internal static void Invoke(WpSingleton context, Mandant mandant) { context.CurrentMandant = mandant; }
    }

    internal sealed class LocalVessel
    {
        internal static Jahresabschluss Invoke(Mandant mandant, DateTime selectedDate, bool quiet, bool linkPreviousJahresabschluss) { return GarlaLio.Helpers.MandantFactory.CreateJahresabschluss(mandant, selectedDate, quiet, linkPreviousJahresabschluss); }
    }
}
