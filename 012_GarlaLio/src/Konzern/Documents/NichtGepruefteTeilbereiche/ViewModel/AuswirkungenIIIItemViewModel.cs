/*
 * Exposes three document values of one row (a group value, a significance flag and a share) as
 * bindable properties on top of AuswirkungenItemViewModel, and declares the four printable columns
 * with their help texts. Each getter fills its backing field from the first WpDocumentValues entry
 * whose PersistenceId matches the key, then returns the cached field on later reads. Each setter
 * normalizes the input, writes it to the entry returned by WpDocument.GetValue, updates the field
 * and raises PropertyChanged. WpDocument must be set before any property is read or written.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel
{
    /// <summary>
    /// Row view model for one group part; each property reads lazily from the document on first
    /// access and writes back to the entry's document values.
    /// </summary>
    public class AuswirkungenIIIItemViewModel : AuswirkungenItemViewModel
    {
        public AuswirkungenIIIItemViewModel()
        {
            // Keys are the column captions and values their help texts, both the metadata keys (no
            // metadata text is in this build); Dictionary.Add throws if two captions are the same.
            var printableColumns = new Dictionary<string, string>();
            printableColumns.Add(MetaDocument.PositionKurzTextMeta, MetaDocument.PositionKurzTextMetaHelp);
            printableColumns.Add(MetaDocument.KonzernWertIII, MetaDocument.KonzernWertIIIHelp);
            printableColumns.Add(MetaDocument.BedeutsamePositionen, MetaDocument.BedeutsamePositionenHelp);
            printableColumns.Add(MetaDocument.AnteilTeilbereich, MetaDocument.AnteilTeilbereichHelp);
            PrintableColumns = printableColumns; 
        }
        public override Dictionary<string, string> PrintableColumns { get; set; }

        private string m_KonzernWertIII;

        public string KonzernWertIII
        {
            get
            {
                // A null field means not yet loaded; if no matching entry exists, it stays null
                // and the lookup runs again on the next read.
                if (m_KonzernWertIII == null)
                {
                    var values = WpDocument.WpDocumentValues.Where(v => v.PersistenceId == MetaDocument.KonzernWertIII).ToList();
                    if (values?.Any() == true)
                    {
                        m_KonzernWertIII = values?.First().ControlValue;
                    }
                }
                return m_KonzernWertIII;
            }
            set
            {
                if (value != m_KonzernWertIII)
                {
                    var values = WpDocument.GetValue(MetaDocument.KonzernWertIII);
                    // Non-numeric input leaves both the document value and the field unchanged,
                    // but PropertyChanged still fires so the binding re-reads the old value.
                    // Parsing uses the current culture, and "N0" rounds to whole numbers with
                    // group separators: under an English culture, "1234.6" becomes "1,235".
                    if (double.TryParse(value, out double wert))
                    {
                        values.ControlValue = wert.ToString("N0");
                        m_KonzernWertIII = values.ControlValue;
                    }

                    this.RaisePropertyChanged(() => KonzernWertIII);
                }
            }
        }

        /// <summary>
        /// Nullable so that null can mark "not yet loaded"; the public property reports false for
        /// both null and false.
        /// </summary>
        private bool? m_BedeutsamePositionen;

        public bool BedeutsamePositionen
        {
            get
            {
                if (m_BedeutsamePositionen == null)
                {
                    var values = WpDocument.WpDocumentValues.Where(v => v.PersistenceId == MetaDocument.BedeutsamePositionen).ToList();
                    if (values?.Any() == true)
                    {
                        // An entry that doesn't parse as a bool leaves the field null, so the
                        // getter returns false and repeats the lookup on each read.
                        if (bool.TryParse(values.First().ControlValue, out bool field))
                        {
                            m_BedeutsamePositionen = field;
                        }
                    }
                }
                return m_BedeutsamePositionen.GetValueOrDefault();
            }
            set
            {
                if (m_BedeutsamePositionen != value || m_BedeutsamePositionen == null)
                {
                    var metaValues = WpDocument.GetValue(MetaDocument.BedeutsamePositionen);
                    // Stores "True" or "False", the form that bool.TryParse in the getter reads
                    // back.
                    metaValues.ControlValue = value.ToString();
                    m_BedeutsamePositionen = value;
                    this.RaisePropertyChanged(() => BedeutsamePositionen);
                }
            }
        }

        private string m_AnteilTeilbereich;

        public string AnteilTeilbereich
        {
            get
            {
                if (m_AnteilTeilbereich == null)
                {
                    var values = WpDocument.WpDocumentValues.Where(v => v.PersistenceId == MetaDocument.AnteilTeilbereich).ToList();
                    if (values?.Any() == true)
                    {
                        m_AnteilTeilbereich = values?.First().ControlValue;
                    }
                }
                return m_AnteilTeilbereich;
            }
            set
            {
                if (value != m_AnteilTeilbereich)
                {
                    var metaValues = WpDocument.GetValue(MetaDocument.AnteilTeilbereich);
                    var anteilTeilbereich = value;
                    // A null or empty value is stored as is. Otherwise a percent sign is appended
                    // unless one appears anywhere, so "25" becomes "25%", while "25%" or "%25"
                    // stay unchanged.
                    if (string.IsNullOrEmpty(anteilTeilbereich) == false)
                    {
                        if (!anteilTeilbereich.Contains(@"%"))
                        {
                            anteilTeilbereich = string.Format("{0}%", anteilTeilbereich);
                        }
                    }
                    metaValues.ControlValue = anteilTeilbereich;
                    // Caches the suffixed text rather than the raw input, so after the
                    // notification the bound control shows "25%".
                    m_AnteilTeilbereich = anteilTeilbereich;
                    this.RaisePropertyChanged(() => AnteilTeilbereich);
                }
            }
        }
    }
}
