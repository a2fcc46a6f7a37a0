/*
 * Presents a group-level value and a set of yes/no answers as bindable properties, each stored in
 * WpDocument under a fixed key from WpDocumentHardcodeHelper. Each getter reads the stored value
 * once, converts it and caches it in a nullable field, so later reads skip the document. Each
 * setter writes the new value back to the document, updates the cache and raises a change
 * notification. The constructor fills PrintableColumns with the same keys the properties use. The
 * visibility of the second and third free criteria can follow either this instance or the shared
 * Setting entry.
 */
#region using

using System.Collections.Generic;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using Cyterix.Wpf.Controls;
using GarlaLio.Helpers;
using GarlaLio.Models.Entities;

#endregion

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel
{
    /// <summary>
    /// Extends AuswirkungenItemViewModel with a numeric group value, three free criteria and five
    /// fixed criteria, each tied to a document key.
    /// </summary>
    public class AuswirkungenIItemViewModel : AuswirkungenItemViewModel
    {

        #region Field

        /// <summary>
        /// Holds the key-to-value pairs built in the constructor; it is replaced wholesale through
        /// the property setter.
        /// </summary>
        private Dictionary<string, string> _printableColumns;
        private string _konzernWertI;
        /// <summary>
        /// In these nullable fields, null means "not yet read from the document". A field stays
        /// null while the stored value is missing or does not convert, so the next get tries again.
        /// </summary>
        private bool? _freeCriteriaI1;
        /// <summary>
        /// These two flags are held in memory only; no document key is read or written for them.
        /// </summary>
        private bool _showCriteria2;
        private bool? _freeCriteriaI2;
        private bool _showCriteria3;
        private bool? _freeCriteriaI3;
        private bool? _neuerTb;
        private bool? _bedeutsameAenderungen;
        private bool? _naheStehendePersonen;
        private bool? _ausserhalbGewoehnlicherGeschaeftsverlauf;
        private bool? _ungewoehnlicheSchwankungen;

        #endregion

        #region Constructor

        public AuswirkungenIItemViewModel()
        {
            // Pairs each document key used below, plus C106212, with a second helper constant.
            // Dictionary.Add throws on a repeated key, so the ten keys must stay distinct.
            var printableColumns = new Dictionary<string, string>();
            printableColumns.Add(WpDocumentHardcodeHelper.C106212, WpDocumentHardcodeHelper.C80549);
            printableColumns.Add(WpDocumentHardcodeHelper.C189725, WpDocumentHardcodeHelper.C192085);
            printableColumns.Add(WpDocumentHardcodeHelper.C189750, WpDocumentHardcodeHelper.C192763);
            printableColumns.Add(WpDocumentHardcodeHelper.C189765, WpDocumentHardcodeHelper.C192780);
            printableColumns.Add(WpDocumentHardcodeHelper.C189808, WpDocumentHardcodeHelper.C192823);
            printableColumns.Add(WpDocumentHardcodeHelper.C189849, WpDocumentHardcodeHelper.C192866);
            printableColumns.Add(WpDocumentHardcodeHelper.C189930, WpDocumentHardcodeHelper.C192947);
            printableColumns.Add(WpDocumentHardcodeHelper.C189983, WpDocumentHardcodeHelper.C192604);
            printableColumns.Add(WpDocumentHardcodeHelper.C190012, WpDocumentHardcodeHelper.C192657);
            printableColumns.Add(WpDocumentHardcodeHelper.C190041, WpDocumentHardcodeHelper.C192710);
            PrintableColumns = printableColumns;
        }

        #endregion

        #region Properties

        /// <summary>Set for the print of all sub-areas; nothing sets it, so it keeps its default.</summary>
        public bool IsPrintForAlleTb { get; set; }

        /// <summary>The shared entry whose column flags the print of all sub-areas follows; nothing sets it.</summary>
        public AuswirkungenIItemViewModel Setting { get; set; }

 		/// <summary>
 		/// Returns the dictionary filled in the constructor unless a caller has set a different
 		/// one.
 		/// </summary>
 		public override Dictionary<string,string> PrintableColumns
        {
			get => _printableColumns;

			set => _printableColumns = value;
		}

        public string KonzernWertI
        {
            get
            {
                // Passing false to GetValue makes this getter read only. If no stored value
                // exists, or its ControlValue is null, the cache stays null and the next get looks
                // it up again.
                if (_konzernWertI.IsNull())
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189725, false);
                    if (wpDocumentValue.IsNotNull())
                    {
                        _konzernWertI = wpDocumentValue.ControlValue;
                    }
                }

                return _konzernWertI;
            }
            set
            {
                // This compares the new value with the cached string, not with the document. A
                // value equal to the cache does nothing, and it raises no notification.
                if (value != _konzernWertI)
                {
                    // The setter fetches the stored value creating it when missing, unlike the
                    // getter, which only reads.
                    WpDocumentValue wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189725);

                    // Only input that converts to a double is stored. For input such as "abc", the
                    // document value and the cache stay unchanged, but the notification still
                    // fires, so a binding reads back the previous value.
                    if (value.TryToConvert(out double val))
                    {
                        // The cache takes the formatted string rather than the typed text, so the
                        // displayed value can differ from what was entered once the notification
                        // is raised.
                        wpDocumentValue.ControlValue = val.ToString(WpDocumentHardcodeHelper.C192074);
                        _konzernWertI = wpDocumentValue.ControlValue;
                    }
                    RaisePropertyChanged(() => KonzernWertI);
                }
            }
        }

        public bool FreeCriteriaI1
        {
            get
            {
                // This follows the same lazy pattern as KonzernWertI, with one addition: text that
                // does not parse as a bool leaves the cache null, and the getter then returns
                // whatever ToBool gives for null.
                if (_freeCriteriaI1.IsNull())
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189983, false);
                    if (wpDocumentValue.IsNotNull())
                    {
                        if (wpDocumentValue.ControlValue.TryToConvert(out bool res))
                        {
                            _freeCriteriaI1 = res; ;
                        }
                    }
                }

                return _freeCriteriaI1.ToBool();
            }
            set
            {
                // This compares a bool with a bool?. While the cache is still null, the comparison
                // is true, so the first set always writes to the document, even if the stored text
                // already matches.
                if (value != _freeCriteriaI1)
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189983);
                    // bool.ToString writes "True" or "False", which is the text the getters
                    // convert back on a later load.
                    wpDocumentValue.ControlValue = value.ToString();
                    _freeCriteriaI1 = value;

                    RaisePropertyChanged(() => FreeCriteriaI1);
                }
            }
        }

        public bool ShowCriteria2
        {
            get => _showCriteria2;
            set
            {
                if (value != _showCriteria2)
                {
                    _showCriteria2 = value;
                    RaisePropertyChanged(() => ShowCriteria2);
                    // FreeCriteria2IsVisible is computed from this flag, so its binding must be
                    // told to re-read as well.
                    RaisePropertyChanged(() => FreeCriteria2IsVisible);
                }
            }
        }
        
        public bool FreeCriteria2IsVisible
        {
            get
            {
                // A standalone entry shows the criterion when its own ShowCriteria2 is set. In the
                // all-sub-areas print, it defers to Setting so that every printed entry uses the
                // same visibility.
                if (!IsPrintForAlleTb)
                {
                    return ShowCriteria2;
                }
                // When IsPrintForAlleTb is true, Setting must not be null. Setting's own
                // IsPrintForAlleTb should be false, or the lookup continues down its chain.
                return Setting.FreeCriteria2IsVisible;
            }
        }

        public bool FreeCriteriaI2
        {
            get
            {
                if (_freeCriteriaI2.IsNull())
                {
                    // This key is the third entry in PrintableColumns and follows the same
                    // read-once, retry-while-null pattern.
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C190012, false);

                    if (wpDocumentValue.IsNotNull())
                    {
                        if (wpDocumentValue.ControlValue.TryToConvert(out bool res))
                        {
                            _freeCriteriaI2 = res;
                        }
                    }
                }

                return _freeCriteriaI2.ToBool();
            }
            set
            {
                // As with the other flags, a set before the first get always writes, because the
                // null cache never equals a bool.
                if (value != _freeCriteriaI2)
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C190012);

                    wpDocumentValue.ControlValue = value.ToString();
                    _freeCriteriaI2 = value;

                    RaisePropertyChanged(() => FreeCriteriaI2);
                }
            }
        }
        
        public bool ShowCriteria3
        {
            get => _showCriteria3;
            set
            {
                if (value != _showCriteria3)
                {
                    _showCriteria3 = value;
                    RaisePropertyChanged(() => ShowCriteria3);
                    // This keeps the computed FreeCriteria3IsVisible in step, just as
                    // ShowCriteria2 does for the second criterion.
                    RaisePropertyChanged(() => FreeCriteria3IsVisible);
                }
            }
        }
        public bool FreeCriteria3IsVisible
        {
            get
            {
                if (!IsPrintForAlleTb)
                {
                    return ShowCriteria3;
                }
                // Changes to IsPrintForAlleTb or Setting raise no notification, because both are
                // auto-properties. A binding to this property only refreshes when ShowCriteria3
                // changes here.
                return Setting.FreeCriteria3IsVisible;
            }
        }

        public bool FreeCriteriaI3
        {
            get
            {
                if (_freeCriteriaI3.IsNull())
                {
                    // Reading uses the non-creating lookup, so merely showing the entry adds
                    // nothing to the document.
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C190041, false);

                    if (wpDocumentValue.IsNotNull())
                    {
                        if (wpDocumentValue.ControlValue.TryToConvert(out bool res))
                        {
                            _freeCriteriaI3 = res;
                        }
                    }
                }

                return _freeCriteriaI3.ToBool();
            }
            set
            {
                if (value != _freeCriteriaI3)
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C190041);

                    wpDocumentValue.ControlValue = value.ToString();
                    _freeCriteriaI3 = value;

                    RaisePropertyChanged(() => FreeCriteriaI3);
                }
            }
        }
        
        public bool NeuerTb
        {
            get
            {
                // The same cached pattern applies to the flags NeuerTb, BedeutsameAenderungen,
                // NaheStehendePersonen, AusserhalbGewoehnlicherGeschaeftsverlauf and
                // UngewoehnlicheSchwankungen; only the key and field differ.
                if (_neuerTb.IsNull())
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189750, false);

                    if (wpDocumentValue.IsNotNull())
                    {
                        if (wpDocumentValue.ControlValue.TryToConvert(out bool res))
                        {
                            _neuerTb = res;
                        }
                    }
                }

                return _neuerTb.ToBool();
            }
            set
            {
                if (value != _neuerTb)
                {
                    // The one-argument GetValue is used here, and the result is dereferenced
                    // without a null check, so the setter relies on it returning a value.
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189750);

                    wpDocumentValue.ControlValue = value.ToString();
                    _neuerTb = value;

                    RaisePropertyChanged(() => NeuerTb);
                }
            }
        }
        
        public bool BedeutsameAenderungen
        {
            get
            {
                if (_bedeutsameAenderungen.IsNull())
                {
                    // Key C189765 is read here and written by the setter below; both must use the
                    // same key, or the value would be saved under one key and loaded from another.
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189765, false);

                    if (wpDocumentValue.IsNotNull())
                    {
                        if (wpDocumentValue.ControlValue.TryToConvert(out bool res))
                        {
                            _bedeutsameAenderungen = res;
                        }
                    }
                }

                return _bedeutsameAenderungen.ToBool();
            }
            set
            {
                if (value != _bedeutsameAenderungen)
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189765);

                    wpDocumentValue.ControlValue = value.ToString();
                    _bedeutsameAenderungen = value;

                    RaisePropertyChanged(() => BedeutsameAenderungen);
                }
            }
        }
        
        public bool NaheStehendePersonen
        {
            get
            {
                if (_naheStehendePersonen.IsNull())
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189808, false);

                    if (wpDocumentValue.IsNotNull())
                    {
                        // If the stored text cannot be converted, the cached value is left unset
                        // rather than forced to false, so a later correction in the document is
                        // still picked up.
                        if (wpDocumentValue.ControlValue.TryToConvert(out bool res))
                        {
                            _naheStehendePersonen = res;
                        }
                    }
                }

                return _naheStehendePersonen.ToBool();
            }
            set
            {
                if (value != _naheStehendePersonen)
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189808);

                    wpDocumentValue.ControlValue = value.ToString();
                    _naheStehendePersonen = value;

                    RaisePropertyChanged(() => NaheStehendePersonen);
                }
            }
        }
        
        public bool AusserhalbGewoehnlicherGeschaeftsverlauf
        {
            get
            {
                if (_ausserhalbGewoehnlicherGeschaeftsverlauf.IsNull())
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189849, false);

                    if (wpDocumentValue.IsNotNull())
                    {
                        if (wpDocumentValue.ControlValue.TryToConvert(out bool res))
                        {
                            // The cache is only filled from a successful conversion. After that,
                            // the document is not consulted again until a set replaces the value.
                            _ausserhalbGewoehnlicherGeschaeftsverlauf = res;
                        }
                    }
                }

                return _ausserhalbGewoehnlicherGeschaeftsverlauf.ToBool();
            }
            set
            {
                if (value != _ausserhalbGewoehnlicherGeschaeftsverlauf)
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189849);

                    wpDocumentValue.ControlValue = value.ToString();
                    _ausserhalbGewoehnlicherGeschaeftsverlauf = value;

                    RaisePropertyChanged(() => AusserhalbGewoehnlicherGeschaeftsverlauf);
                }
            }
        }

        public bool UngewoehnlicheSchwankungen
        {
            get
            {
                if (_ungewoehnlicheSchwankungen.IsNull())
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189930, false);

                    if (wpDocumentValue.IsNotNull())
                    {
                        if (wpDocumentValue.ControlValue.TryToConvert(out bool res))
                        {
                            _ungewoehnlicheSchwankungen = res;
                        }
                    }
                }

                return _ungewoehnlicheSchwankungen.ToBool();
            }
            set
            {
                // Setting the current cached value is a no-op. Setting the other value writes
                // "True" or "False" under C189930 and notifies the binding.
                if (value != _ungewoehnlicheSchwankungen)
                {
                    var wpDocumentValue = WpDocument.GetValue(WpDocumentHardcodeHelper.C189930);

                    wpDocumentValue.ControlValue = value.ToString();
                    _ungewoehnlicheSchwankungen = value;

                    RaisePropertyChanged(() => UngewoehnlicheSchwankungen);
                }
            }
        }
        #endregion
    }
}
