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

    internal sealed class DisplayMemberPathSetter
    {
        internal static void SetDisplayMemberPath(ComboBox comboBox, string path) { comboBox.DisplayMemberPath = path; }
    }

    internal sealed class MandantQuery
    {
        /// <summary>
        /// withJaps is passed through unchanged.
        /// </summary>
        internal static IQueryable<Mandant> AllMandants(WpSoftDatabase db, bool withJaps) { return db.AllMandants(withJaps); }
    }

    /// <summary>
    /// Selects the combo box item with the given key (the items are entities; the combo box has no SelectedValuePath).
    /// </summary>
    internal sealed class SelectedItemSetter
    {
        /// <summary>
        /// FirstOrDefault gives null when no entity has this id, which clears the selection. Items
        /// that are not IEntity are skipped. If several match, the first one wins.
        /// </summary>
        internal static void SelectById(ComboBox comboBox, Guid id) { comboBox.SelectedItem = comboBox.Items.OfType<IEntity>().FirstOrDefault(item => item.Id == id); }
    }

    internal sealed class StichtagReader
    {
        internal static DateTime? GetStichtag(Jahresabschluss jahresabschluss) { return jahresabschluss.Stichtag; }
    }

    internal sealed class YearAdder
    {
        /// <summary>
        /// The ref argument is left unchanged and the shifted date is returned. DateTime.AddYears
        /// clamps the day, so 29 February plus one year becomes 28 February.
        /// </summary>
        internal static DateTime AddYears(ref DateTime date, int years) { return date.AddYears(years); }
    }

    internal sealed class SelectedDateSetter
    {
        /// <summary>
        /// Passing null clears the picker's selected date.
        /// </summary>
        internal static void SetSelectedDate(WpDatePicker datePicker, DateTime? date) { datePicker.SelectedDate = date; }
    }

    internal sealed class DisplayDateStartSetter
    {
        internal static void SetDisplayDateStart(WpDatePicker datePicker, DateTime? date) { datePicker.DisplayDateStart = date; }
    }

    internal sealed class DisplayDateEndSetter
    {
        internal static void SetDisplayDateEnd(WpDatePicker datePicker, DateTime? date) { datePicker.DisplayDateEnd = date; }
    }

    internal sealed class ModeLabelReader
    {
        internal static string GetCurrentModeLabel(WpSingleton context) { return context.CurrentModeLabel; }
    }

    internal sealed class SelectedDateValidCheck
    {
        internal static bool IsSelectedDateValid(WpDatePicker datePicker) { return datePicker.SelectedDateIsValid; }
    }

    internal sealed class CurrentMandantSetter
    {
        internal static void SetCurrentMandant(WpSingleton context, Mandant mandant) { context.CurrentMandant = mandant; }
    }
}
