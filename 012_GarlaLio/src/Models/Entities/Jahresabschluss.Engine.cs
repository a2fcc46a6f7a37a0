// Stand-in for the statement engine (structure, numbering, sums) that is not part of this build: the members the view model calls, doing only the plain step their name and the live model show.
using System;
using System.Linq;
using LinqToDB.Mapping;

namespace GarlaLio.Models.Entities
{
    /// <summary>
    /// Members the statement view models read on the year-end audit. No column holds the settings, company values or
    /// tax data, and nothing sets them; the calculated values are the stored CalculatedValues of this year.
    /// </summary>
    public partial class Jahresabschluss
    {
        [NotColumn] public JahresabschlussSettings Settings { get; } = new JahresabschlussSettings();

        [NotColumn] public Firmenwerte Firmenwerte { get; } = new Firmenwerte();

        [NotColumn] public string TaxData { get; set; }

        /// <summary>End of the financial year: the balance sheet date.</summary>
        [NotColumn] public DateTime? JahresEndeMonat => Stichtag;

        /// <summary>Whether the year is kept as an individual statement; nothing in this build marks one.</summary>
        public bool IsIndividual() => false;

        /// <summary>The stored calculated value of this year of the given type, or null.</summary>
        public CalculatedValue GetCalculatedValue(int valueType)
        {
            using (var db = new WpSoftDatabase(WpSingleton.Instance.DbContext.ConnectionString))
            {
                return db.CalculatedValues.FirstOrDefault(v => v.JahresabschlussId == Id && v.ValueType == valueType);
            }
        }
    }

    public class JahresabschlussSettings
    {
        public bool? UseAlternativeGuV { get; set; }
    }

    public class Firmenwerte
    {
        public string ShortName { get; set; }
    }
}
