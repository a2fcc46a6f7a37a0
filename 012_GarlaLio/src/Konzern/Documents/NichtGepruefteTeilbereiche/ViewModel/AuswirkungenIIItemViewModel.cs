/*
 * Binds one numeric group value and eleven yes/no criteria (eight fixed, three free) of an effects
 * section to the entry's document values. Each property reads its value once through
 * WpDocument.GetValue with a type key and caches it in a nullable field. On a change it writes the
 * new text back to the same document value and raises PropertyChanged. The constructor maps each
 * of the twelve type keys to a table and column name in PrintableColumns, using the same keys the
 * properties read and write. ShowCriteria2 and ShowCriteria3, together with ReadOnly, decide
 * whether the second and third free criteria are visible.
 */
using System.Collections.Generic;
using GalaSoft.MvvmLight;
using Cyterix.Wpf.Controls;
using GarlaLio.Models.Entities;

namespace GarlaLio.Konzern.Documents.NichtGepruefteTeilbereiche.ViewModel
{
    /// <summary>
    /// View model for the second effects section of group areas that were not audited. It holds the
    /// group value, the fixed yes/no risk criteria and three optional free criteria. All values are
    /// loaded lazily from the entry's document values and written straight back on
    /// change.
    /// </summary>
    public class AuswirkungenIIItemViewModel : AuswirkungenItemViewModel
    {
        /// <summary>
        /// Cached text of the group value, as last read from or written to the document; the getter
        /// treats null and "" alike and looks the value up again.
        /// </summary>
        private string _konzernWert;
        /// <summary>
        /// Caches for the three free criteria. Null means not yet loaded, no stored value, or
        /// stored text that bool.TryParse rejected; only a non-null cache stops the getter from
        /// reading the document again.
        /// </summary>
        private bool? _freeCriteria1;
        private bool? _freeCriteria2;
        private bool? _freeCriteria3;
        /// <summary>
        /// Caches for the eight fixed criteria, with the same null meaning as the free ones; each
        /// field belongs to exactly one property and one document type key.
        /// </summary>
        private bool? _komplexeGeschaeftsvorfaelle;
        private bool? _unterschiedlicheRechnungslegungsMethoden;
        private bool? _abweichendeRegulierungen;
        private bool? _auslaendischeRechtsraeume;
        private bool? _unterschiedlichesGjEnde;
        private bool? _taetigInSteueroase;
        private bool? _nichtAusgeglicheneKontensalden;
        private bool? _hoheBartransaktionen;

        public AuswirkungenIIItemViewModel()
        {
            // Each entry pairs a document type key with a column reference built as table name,
            // field separator, field name, so every key here points into TableAuswirkungen2.
            var thisDict = new Dictionary<string, string>();
            thisDict.Add(WpType.AKN_KONZERN_WERT_II, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.KONZERNWERT);
            thisDict.Add(WpType.AKN_KONZERN_KOMPLEXE_GESCHAEFTSVORFAELLE, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.KOMPLEXE_GESCHAEFTSVORFAELLE);
            thisDict.Add(WpType.AKN_KONZERN_UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN);
            thisDict.Add(WpType.AKN_KONZERN_ABWEICHENDE_REGULIERUNGEN, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.ABWEICHENDE_REGULIERUNGEN);
            thisDict.Add(WpType.AKN_KONZERN_AUSLAENDISCHE_RECHTSRAEUME, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.AUSLAENDISCHE_RECHTSRAEUME);
            thisDict.Add(WpType.AKN_KONZERN_UNTERSCHIEDLICHES_GJ_ENDE, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.UNTERSCHIEDLICHES_GJ_ENDE);
            thisDict.Add(WpType.AKN_KONZERN_TAETIG_IN_STEUEROASE, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.TAETIG_IN_STEUEROASE);
            thisDict.Add(WpType.AKN_KONZERN_NICHT_AUSGEGLICHENE_KONTENSALDEN, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.NICHT_AUSGEGLICHENE_KONTENSALDEN);
            thisDict.Add(WpType.AKN_KONZERN_HOHE_BARTRANSAKTIONEN, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.HOHE_BARTRANSAKTIONEN);
            // The three free criteria use the FREIWILLIG1 to FREIWILLIG3 fields, matched in order
            // to the keys read by FreeCriteriaII1 to FreeCriteriaII3.
            thisDict.Add(WpType.AKN_KONZERN_FK_II_1, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.FREIWILLIG1);
            thisDict.Add(WpType.AKN_KONZERN_FK_II_2, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.FREIWILLIG2);
            thisDict.Add(WpType.AKN_KONZERN_FK_II_3, WpBusinessTable.TableAuswirkungen2 + AknData.SEPERATOR_FELD + AAennderungAuswirkungenII.FREIWILLIG3);
            // Dictionary.Add throws ArgumentException on a duplicate key, so all twelve WpType
            // constants above must be distinct for construction to succeed.
            PrintableColumns = thisDict;
        }

        /// <summary>
        /// Overrides the base member with a plain auto-property; the constructor's assignment lands
        /// here, and because the setter is public a caller can replace the map afterwards.
        /// </summary>
        public override Dictionary<string, string> PrintableColumns { set; get; }

        /// <summary>Set while the document is read-only; nothing sets it, so it keeps its default.</summary>
        public bool ReadOnly { get; set; }

        #region TGEW020a 2025
        /// <summary>
        /// Text form of the group value; the getter returns whatever text the document holds, while
        /// the setter accepts only text that parses as a number.
        /// </summary>
        public string KonzernWertII
        {
            get
            {
                // The cache counts as empty whenever string.IsNullOrEmpty holds, not just when it is null. A
                // blank stored value is therefore looked up again on every get.
                if (string.IsNullOrEmpty(_konzernWert))
                {
                    // Reads pass false to GetValue, so they create no value, while the setters call it
                    // without that argument. Keep this split if the lookup is refactored.
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_WERT_II, false);
                    // When no document value exists the cache stays null and the getter returns
                    // null, so each later get repeats the lookup.
                    if (thisWpDocumentValue != null)
                    {
                        _konzernWert = thisWpDocumentValue.ControlValue;
                    }
                }
                return _konzernWert;
            }
            // Only numeric input is stored. The value is parsed to a double and written back
            // through double.ToString(), and the cache
            // takes the written string rather than the raw input. Non-numeric input changes
            // neither the document nor the field. The notification still fires, so a bound control
            // reads the getter again and shows the last accepted value.
            set
            {
                WpDocumentValue thisWpDocumentValue;
                // String equality against the cached, already formatted text. Example: cache
                // "1000" and input " 1000" differ, the input parses to 1000 (leading white space
                // is allowed), and "1000" is written again. Identical text causes no write and no
                // notification.
                if (!Equals(value, _konzernWert))
                {
                    double thisValue;
                    // The document value is fetched before parsing, so it is retrieved even when
                    // the input turns out not to be a number; it is dereferenced only inside the
                    // success branch.
                    thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_WERT_II);

                    // double.TryParse uses the current culture's separators and returns false for
                    // null, so clearing the field to null leaves the stored value and the cache
                    // unchanged.
                    if (double.TryParse(value, out thisValue))
                    {
                        // double.ToString() also formats with the current culture, so the stored
                        // text follows that culture's decimal separator and the getter hands it
                        // back unchanged.
                        thisWpDocumentValue.ControlValue = thisValue.ToString();
                        _konzernWert = thisWpDocumentValue.ControlValue;
                    }

                    RaisePropertyChanged(() => KonzernWertII);
                }
            }
        }

        /// <summary>
        /// First free criterion; the tri-state cache is exposed as a plain bool, so an unloaded or
        /// unparseable value reads as false.
        /// </summary>
        public bool FreeCriteriaII1
        {
            get
            {
                // The document is read only while the cache is null. Once true or false is cached,
                // a later change made directly to the document value is not seen by this instance.
                if (_freeCriteria1 == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_FK_II_1, false);
                    if (thisWpDocumentValue != null)
                    {
                        // bool.TryParse accepts "True" or "False" in any case, with surrounding
                        // white space. Other text such as "1" or "" leaves the cache null, so the
                        // lookup repeats on every get.
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _freeCriteria1 = thisResult;
                        }
                    }
                }
                // Comparing with true maps null to false without throwing, which is what lets an
                // unset criterion bind to an unchecked box.
                return (_freeCriteria1 == true);
            }
            set
            {
                // Writes when the new value differs from what the getter would return, or while
                // the cache is still null. Example: cache null, value false. The shown value is
                // already false, but the null check forces a write of "False", so the first
                // explicit set always creates a stored value.
                if (value != (_freeCriteria1 == true) || _freeCriteria1 == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_FK_II_1);
                    // The document stores the flag as text from bool.ToString(), so "True" or
                    // "False". The getter's bool.TryParse has to accept that form for a stored
                    // value to come back as set.
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _freeCriteria1 = value;

                    RaisePropertyChanged(() => FreeCriteriaII1);
                }
            }
        }

        /// <summary>
        /// Held only in memory; unlike the criteria it is never written to the document.
        /// </summary>
        private bool _showCriteria2;
        public bool ShowCriteria2
        {
            get => _showCriteria2;
            set
            {
                if (value != _showCriteria2)
                {
                    _showCriteria2 = value;
                    RaisePropertyChanged(() => ShowCriteria2);
                    // FreeCriteria2IsVisible is computed from this flag, so it needs its own
                    // notification or a bound visibility would keep its old state.
                    RaisePropertyChanged(() => FreeCriteria2IsVisible);
                }
            }
        }

        /// <summary>
        /// True when the document is read-only or the criterion is switched on. ReadOnly raises no
        /// notification, so a binding re-reads this only when ShowCriteria2 changes.
        /// </summary>
        public bool FreeCriteria2IsVisible => ReadOnly || ShowCriteria2;

        /// <summary>
        /// Second free criterion, keyed by AKN_KONZERN_FK_II_2. It follows the same load-once,
        /// write-on-change pattern as the first; its visibility is governed separately by
        /// FreeCriteria2IsVisible.
        /// </summary>
        public bool FreeCriteriaII2
        {
            get
            {
                if (_freeCriteria2 == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_FK_II_2, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _freeCriteria2 = thisResult;
                        }
                    }
                }
                return (_freeCriteria2 == true);
            }
            set
            {
                // As with the first criterion, a null cache forces the write even when the value
                // equals the displayed false.
                if (value != (_freeCriteria2 == true) || _freeCriteria2 == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_FK_II_2);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _freeCriteria2 = value;

                    RaisePropertyChanged(() => FreeCriteriaII2);
                }
            }
        }

        /// <summary>
        /// In-memory switch for the third free criterion, mirroring _showCriteria2; it drives
        /// FreeCriteria3IsVisible only.
        /// </summary>
        private bool _showCriteria3;
        public bool ShowCriteria3
        {
            get => _showCriteria3;
            set
            {
                if (value != _showCriteria3)
                {
                    _showCriteria3 = value;
                    RaisePropertyChanged(() => ShowCriteria3);
                    // Notifies the derived visibility too, since FreeCriteria3IsVisible has no
                    // setter of its own to raise it.
                    RaisePropertyChanged(() => FreeCriteria3IsVisible);
                }
            }
        }

        /// <summary>
        /// Same rule as the second free criterion: read-only documents show it regardless of
        /// ShowCriteria3.
        /// </summary>
        public bool FreeCriteria3IsVisible => ReadOnly || ShowCriteria3;

        /// <summary>
        /// Third free criterion, keyed by AKN_KONZERN_FK_II_3 and printed from the FREIWILLIG3
        /// field.
        /// </summary>
        public bool FreeCriteriaII3
        {
            get
            {
                if (_freeCriteria3 == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_FK_II_3, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _freeCriteria3 = thisResult;
                        }
                    }
                }
                return (_freeCriteria3 == true);
            }
            set
            {
                if (value != (_freeCriteria3 == true) || _freeCriteria3 == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_FK_II_3);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _freeCriteria3 = value;

                    RaisePropertyChanged(() => FreeCriteriaII3);
                }
            }
        }

        /// <summary>
        /// Fixed criterion stored under AKN_KONZERN_KOMPLEXE_GESCHAEFTSVORFAELLE. The constructor
        /// maps that key to the matching TableAuswirkungen2 column, so binding and printing use one
        /// entry.
        /// </summary>
        public bool KomplexeGeschaeftsvorfaelle
        {
            get
            {
                if (_komplexeGeschaeftsvorfaelle == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_KOMPLEXE_GESCHAEFTSVORFAELLE, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _komplexeGeschaeftsvorfaelle = thisResult;
                        }
                    }
                }
                return (_komplexeGeschaeftsvorfaelle == true);
            }
            set
            {
                if (value != (_komplexeGeschaeftsvorfaelle == true) || _komplexeGeschaeftsvorfaelle == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_KOMPLEXE_GESCHAEFTSVORFAELLE);
                    // The flag is stored as bool.ToString() text, so the getter's bool.TryParse
                    // reads it back as the same value.
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _komplexeGeschaeftsvorfaelle = value;

                    RaisePropertyChanged(() => KomplexeGeschaeftsvorfaelle);
                }
            }
        }

        /// <summary>
        /// Fixed criterion keyed by AKN_KONZERN_UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN; the
        /// cache and the document change together in the setter, so a following get returns the
        /// written value without a lookup.
        /// </summary>
        public bool UnterschiedlicheRechnungslegungsMethoden
        {
            get
            {
                if (_unterschiedlicheRechnungslegungsMethoden == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _unterschiedlicheRechnungslegungsMethoden = thisResult;
                        }
                    }
                }
                return (_unterschiedlicheRechnungslegungsMethoden == true);
            }
            set
            {
                if (value != (_unterschiedlicheRechnungslegungsMethoden == true) || _unterschiedlicheRechnungslegungsMethoden == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_UNTERSCHIEDLICHE_RECHNUNGSLEGUNGSMETHODEN);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _unterschiedlicheRechnungslegungsMethoden = value;

                    RaisePropertyChanged(() => UnterschiedlicheRechnungslegungsMethoden);
                }
            }
        }

        /// <summary>
        /// Fixed criterion keyed by AKN_KONZERN_ABWEICHENDE_REGULIERUNGEN. A missing document value
        /// reads as false, and setting it creates the stored "True" or "False" text.
        /// </summary>
        public bool AbweichendeRegulierungen
        {
            get
            {
                if (_abweichendeRegulierungen == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_ABWEICHENDE_REGULIERUNGEN, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _abweichendeRegulierungen = thisResult;
                        }
                    }
                }
                return (_abweichendeRegulierungen == true);
            }
            set
            {
                if (value != (_abweichendeRegulierungen == true) || _abweichendeRegulierungen == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_ABWEICHENDE_REGULIERUNGEN);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _abweichendeRegulierungen = value;

                    RaisePropertyChanged(() => AbweichendeRegulierungen);
                }
            }
        }

        /// <summary>
        /// Fixed criterion keyed by AKN_KONZERN_AUSLAENDISCHE_RECHTSRAEUME; unparseable stored text
        /// is not overwritten by a get, only by an explicit set.
        /// </summary>
        public bool AuslaendischeRechtsraeume
        {
            get
            {
                if (_auslaendischeRechtsraeume == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_AUSLAENDISCHE_RECHTSRAEUME, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _auslaendischeRechtsraeume = thisResult;
                        }
                    }
                }
                return (_auslaendischeRechtsraeume == true);
            }
            set
            {
                if (value != (_auslaendischeRechtsraeume == true) || _auslaendischeRechtsraeume == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_AUSLAENDISCHE_RECHTSRAEUME);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _auslaendischeRechtsraeume = value;

                    RaisePropertyChanged(() => AuslaendischeRechtsraeume);
                }
            }
        }

        /// <summary>
        /// Fixed criterion keyed by AKN_KONZERN_UNTERSCHIEDLICHES_GJ_ENDE, sharing the load-once
        /// read and the null-forced first write of the other flags.
        /// </summary>
        public bool UnterschiedlichesGjEnde
        {
            get
            {
                if (_unterschiedlichesGjEnde == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_UNTERSCHIEDLICHES_GJ_ENDE, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _unterschiedlichesGjEnde = thisResult;
                        }
                    }
                }
                return (_unterschiedlichesGjEnde == true);
            }
            set
            {
                if (value != (_unterschiedlichesGjEnde == true) || _unterschiedlichesGjEnde == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_UNTERSCHIEDLICHES_GJ_ENDE);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _unterschiedlichesGjEnde = value;

                    RaisePropertyChanged(() => UnterschiedlichesGjEnde);
                }
            }
        }

        /// <summary>
        /// Fixed criterion keyed by AKN_KONZERN_TAETIG_IN_STEUEROASE. Setting the same value twice
        /// writes once, because the second call finds a non-null cache equal to the value.
        /// </summary>
        public bool TaetigInSteueroase
        {
            get
            {
                if (_taetigInSteueroase == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_TAETIG_IN_STEUEROASE, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _taetigInSteueroase = thisResult;
                        }
                    }
                }
                return (_taetigInSteueroase == true);
            }
            set
            {
                if (value != (_taetigInSteueroase == true) || _taetigInSteueroase == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_TAETIG_IN_STEUEROASE);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _taetigInSteueroase = value;

                    RaisePropertyChanged(() => TaetigInSteueroase);
                }
            }
        }

        /// <summary>
        /// Fixed criterion keyed by AKN_KONZERN_NICHT_AUSGEGLICHENE_KONTENSALDEN; its
        /// PropertyChanged names only this property, since no derived member depends on it.
        /// </summary>
        public bool NichtAusgeglicheneKontensalden
        {
            get
            {
                if (_nichtAusgeglicheneKontensalden == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_NICHT_AUSGEGLICHENE_KONTENSALDEN, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _nichtAusgeglicheneKontensalden = thisResult;
                        }
                    }
                }
                return (_nichtAusgeglicheneKontensalden == true);
            }
            set
            {
                if (value != (_nichtAusgeglicheneKontensalden == true) || _nichtAusgeglicheneKontensalden == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_NICHT_AUSGEGLICHENE_KONTENSALDEN);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _nichtAusgeglicheneKontensalden = value;

                    RaisePropertyChanged(() => NichtAusgeglicheneKontensalden);
                }
            }
        }

        /// <summary>
        /// Last fixed criterion, keyed by AKN_KONZERN_HOHE_BARTRANSAKTIONEN. Changing its key means
        /// changing the constructor's PrintableColumns entry as well, or the printed column and the
        /// bound value would diverge.
        /// </summary>
        public bool HoheBartransaktionen
        {
            get
            {
                if (_hoheBartransaktionen == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_HOHE_BARTRANSAKTIONEN, false);
                    if (thisWpDocumentValue != null)
                    {
                        if (bool.TryParse(thisWpDocumentValue.ControlValue, out var thisResult))
                        {
                            _hoheBartransaktionen = thisResult;
                        }
                    }
                }
                return (_hoheBartransaktionen == true);
            }
            set
            {
                if (value != (_hoheBartransaktionen == true) || _hoheBartransaktionen == null)
                {
                    var thisWpDocumentValue = WpDocument.GetValue(WpType.AKN_KONZERN_HOHE_BARTRANSAKTIONEN);
                    thisWpDocumentValue.ControlValue = value.ToString();
                    _hoheBartransaktionen = value;

                    RaisePropertyChanged(() => HoheBartransaktionen);
                }
            }
        }


        #endregion
    }
}
