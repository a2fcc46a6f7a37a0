/*
 * View model item exposing two document values: a group value as text and a missing-controls flag.
 * Each is cached in a field and read from the entry's document on first get. Setters write back
 * through the document value's string conversion and raise a change notification. Reads check the
 * fetched value for null and leave the cache empty if it is missing.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel
{
    /// <summary>
    /// Item for non-audited subareas that holds the group value and whether group-wide controls
    /// were missing, both read lazily from the entry's document values.
    /// </summary>
    public class AuswirkungenVIItemViewModel : AuswirkungenItemViewModel
    {
        /// <summary>
        /// Maps each of the two printable property names to itself.
        /// </summary>
        public AuswirkungenVIItemViewModel() => PrintableColumns = new Dictionary<string, string> {
            {$"{nameof(KonzernWertVI)}", $"{nameof(KonzernWertVI)}"},
            {$"{nameof(FehlendeKonzernweiteKontrollen)}", $"{nameof(FehlendeKonzernweiteKontrollen)}"},
        };

        private string _KonzernWertVI;
        public override Dictionary<string, string> PrintableColumns { get; set; }
        public string KonzernWertVI
        {
            get
            {
                // A null or empty cache triggers a reload, so a value that is really empty is read
                // from the document again on every get.
                if (_KonzernWertVI.IsNullOrEmpty()) {
                    var Value = WpDocument.GetValue( nameof( KonzernWertVI ), false );
                    if(Value != null) {
                        _KonzernWertVI = Value.ControlValue;
                    }
                }
                return _KonzernWertVI;
            }
            set
            {
                // The comparison is against the cached field, not the getter, so an unloaded cache
                // counts as different from any non-null text.
                if (value != _KonzernWertVI) {
                    var Value = WpDocument.GetValue( nameof( KonzernWertVI ) );
                    // The cache takes the document's string form, when ValueFromString takes it (every text);
                    // the change notification is raised either way.
                    if (Value.ValueFromString( value )) {
                        _KonzernWertVI = Value.ControlValue;
                    }
                    RaisePropertyChanged( () => KonzernWertVI );
                }
            }
        }

        private bool? _FehlendeKonzernweiteKontrollen;
        public bool FehlendeKonzernweiteKontrollen
        {
            get
            {
                // A null field means "not loaded". Stored text that doesn't parse, such as "yes",
                // keeps the field null, so the getter returns false and retries on the next get.
                if (!_FehlendeKonzernweiteKontrollen.HasValue) {
                    var Value = WpDocument.GetValue( nameof( FehlendeKonzernweiteKontrollen ), false );
                    if (Value != null) {
                        if(bool.TryParse(Value.ControlValue, out var Result)) {
                            _FehlendeKonzernweiteKontrollen = Result;
                        }
                    }
                }
                return _FehlendeKonzernweiteKontrollen ?? false;
            }
            set
            {
                // Comparing with bool?, the first set before any get always writes, even when the
                // document already holds the same value.
                if ( value != _FehlendeKonzernweiteKontrollen) {
                    var Value = WpDocument.GetValue( nameof( FehlendeKonzernweiteKontrollen ) );
                    // ToString gives "True" or "False", which bool.TryParse in the getter reads
                    // back. The cache is set whether or not ValueFromString accepted the text.
                    Value.ValueFromString( value.ToString() );
                    _FehlendeKonzernweiteKontrollen = value;
                    RaisePropertyChanged( () => FehlendeKonzernweiteKontrollen );
                }
            }
        }
    }
}
