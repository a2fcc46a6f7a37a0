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
    /// access and writes back through DocumentCreator.Current.
    /// </summary>
    public class AuswirkungenIIIItemViewModel : AuswirkungenItemViewModel
    {
        public AuswirkungenIIIItemViewModel()
        {
            // Keys are the column captions and values their help texts, both taken from document
            // metadata; Dictionary.Add throws if two captions resolve to the same text.
            var printableColumns = new Dictionary<string, string>();
            printableColumns.Add(Document.DocumentCreator.Current.GetMeta(MetaDocument.PositionKurzTextMeta), Document.DocumentCreator.Current.GetMeta(MetaDocument.PositionKurzTextMetaHelp));
            printableColumns.Add(Document.DocumentCreator.Current.GetMeta(MetaDocument.KonzernWertIII), Document.DocumentCreator.Current.GetMeta(MetaDocument.KonzernWertIIIHelp));
            printableColumns.Add(Document.DocumentCreator.Current.GetMeta(MetaDocument.BedeutsamePositionen), Document.DocumentCreator.Current.GetMeta(MetaDocument.BedeutsamePositionenHelp));
            printableColumns.Add(Document.DocumentCreator.Current.GetMeta(MetaDocument.AnteilTeilbereich), Document.DocumentCreator.Current.GetMeta(MetaDocument.AnteilTeilbereichHelp));
            PrintableColumns = printableColumns; 
        }
        public override Dictionary<string, string> PrintableColumns { get; set; }

        private string m_KonzernWertIII;

        public string KonzernWertIII
        {
            get
            {
                if (m_KonzernWertIII == null)
                {
                    var values = Document.DocumentCreator.Current.GetValues(this, MetaDocument.KonzernWertIII);
                    if (values?.Any() == true)
                    {
                        m_KonzernWertIII = values?.First().Value;
                    }
                }
                return m_KonzernWertIII;
            }
            set
            {
                if (value != m_KonzernWertIII)
                {
                    // Values that do not parse as double are not stored and leave the cached value
                    // as it was, but a change notification is still raised.
                    var values = Document.DocumentCreator.Current.GetValues(this, MetaDocument.KonzernWertIII, 0);
                    if (double.TryParse(value, out double wert))
                    {
                        // "N0" rounds to a whole number with group separators in the current
                        // culture, so 1234.6 is stored as "1,235" in en-US, and the cache takes
                        // the document's stored text.
                        Document.DocumentCreator.Current.SetValue(values, wert.ToString("N0"));
                        m_KonzernWertIII = values.Value;
                    }

                    this.RaisePropertyChanged(() => KonzernWertIII);
                }
            }
        }

        private bool? m_BedeutsamePositionen;

        public bool BedeutsamePositionen
        {
            get
            {
                // A stored value that does not parse as bool leaves the cache null, so the
                // document is read again on the next get and false is returned meanwhile.
                if (m_BedeutsamePositionen == null)
                {
                    var values = Document.DocumentCreator.Current.GetValues(this, MetaDocument.BedeutsamePositionen);
                    if (values?.Any() == true)
                    {
                        if (bool.TryParse(values.First().Value, out bool field))
                        {
                            m_BedeutsamePositionen = field;
                        }
                    }
                }
                return m_BedeutsamePositionen.GetValueOrDefault();
            }
            set
            {
                // While the cache is null even a false assignment is written, so the first
                // explicit set always reaches the document.
                if (m_BedeutsamePositionen != value || m_BedeutsamePositionen == null)
                {
                    var metaValues = Document.DocumentCreator.Current.GetValues(this, MetaDocument.BedeutsamePositionen, 4);
                    Document.DocumentCreator.Current.SetValue(metaValues, value.ToString());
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
                    var values = Document.DocumentCreator.Current.GetValues(this, MetaDocument.AnteilTeilbereich);
                    if (values?.Any() == true)
                    {
                        m_AnteilTeilbereich = values?.First().Value;
                    }
                }
                return m_AnteilTeilbereich;
            }
            set
            {
                if (value != m_AnteilTeilbereich)
                {
                    var metaValues = Document.DocumentCreator.Current.GetValues(this, MetaDocument.AnteilTeilbereich, 4);
                    var anteilTeilbereich = value;
                    // A percent sign is appended only when none is present anywhere in the text:
                    // "12" becomes "12%", "12%" stays. Null or empty is stored unchanged.
                    if (string.IsNullOrEmpty(anteilTeilbereich) == false)
                    {
                        if (!anteilTeilbereich.Contains(@"%"))
                        {
                            anteilTeilbereich = string.Format("{0}%", anteilTeilbereich);
                        }
                    }
                    Document.DocumentCreator.Current.SetValue(metaValues, anteilTeilbereich);
                    // Caching the suffixed text means a later set of "12%" after "12" counts as no
                    // change.
                    m_AnteilTeilbereich = anteilTeilbereich;
                    this.RaisePropertyChanged(() => AnteilTeilbereich);
                }
            }
        }
    }
}
