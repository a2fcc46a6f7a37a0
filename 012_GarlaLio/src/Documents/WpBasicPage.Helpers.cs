/*
 * Gives the page three helpers: reading a calculated value for the current document from a
 * short-lived database connection, checking that every rating group has a selection, and running
 * an action on a new thread.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LinqToDB;
using MinoTia;
using GarlaLio.Models;
using GarlaLio.Models.Entities;
using GarlaLio.Presentation.Converters;
using System.Data;

namespace GarlaLio.Documents
{
    public partial class WpBasicPage : Page, IDisposable, INotifyPropertyChanged, IHasEventAggregator
    {

        public CalculatedValue GetCalculatedValueByType(int valueType)
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.BuildCurrentConnectionString()))
            {
                // Each call opens its own connection from the current connection string and
                // disposes it on return; null comes back when no row matches both
                // JahresabschlussId and valueType.
                return db.CalculatedValues
                    .Where(cv => cv.JahresabschlussId == this.WpDocument.JahresabschlussId && cv.ValueType == valueType).FirstOrDefault();
            }
        }

        protected static bool AllRatingsEvaluated(UIElement element)
        {
            // Only borders whose Name starts with "border" count as rating groups.
            var borders = element.FindLogicalChildren<Border>().Where(b => b.Name.StartsWith("border")).ToList();
            int counter = 0;
            foreach (var b in borders)
            {
                var checkbox = b.FindLogicalChildren<SynRadioCheckBox>().FirstOrDefault(c => c.IsSelected);
                if (checkbox != null)
                {
                    counter++;
                }
            }
            // With no matching borders, 0 equals 0, so the result is true.
            return borders.Count == counter;
        }

        public void StartThreadedAction(Action action)
        {
            var starter = new System.Threading.ThreadStart(() =>
            {
                action();
            });
            System.Threading.Thread t = new System.Threading.Thread(starter);
            // The caller does not wait for the thread, so the action runs alongside it.
            t.Start();
        }
    }
}
