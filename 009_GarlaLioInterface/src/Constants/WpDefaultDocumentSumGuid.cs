/*
 * Marks a fixed set of document Guids, copied from WpDefaultDocumentGuid, as sum values and
 * answers whether a given id is one of them. The public static readonly fields take their values
 * when this type initializes, which reads the matching members of WpDefaultDocumentGuid.
 * AllSumGuids collects those fields by reflection into a list that is cached on first use.
 * IsCalculated then checks membership in that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarlaLio.Interface;

namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Provides the refrence to all sum guids wp-Soft2.0
    /// </summary>
    public static class WpDefaultDocumentSumGuid
    {
        /// <summary>
        /// Null until AllSumGuids first runs; after that, every caller receives this same list.
        /// </summary>
        private static List<Guid> _allSumGuids;

        /// <summary>
        /// Guid is a value type, so each field holds its own copy of the value read from
        /// WpDefaultDocumentGuid during type initialization.
        /// </summary>
        public static readonly Guid AktiverUnterschiedsbetrag = WpDefaultDocumentGuid.AktiverUnterschiedsbetrag;
        public static readonly Guid AufwendungenBetriebsleistung = WpDefaultDocumentGuid.AufwendungenBetriebsleistung;
        public static readonly Guid AusserordentlichesErgebnis = WpDefaultDocumentGuid.AusserordentlichesErgebnis;
        public static readonly Guid BetriebsErgebnis  = WpDefaultDocumentGuid.BetriebsErgebnis ;
        public static readonly Guid Betriebsleistung = WpDefaultDocumentGuid.Betriebsleistung;
        /// <summary>
        /// This field name drops the GuV suffix of its source member, so lookups that go by field
        /// name must use BilanzgewinnVerlust.
        /// </summary>
        public static readonly Guid BilanzgewinnVerlust = WpDefaultDocumentGuid.BilanzgewinnVerlustGuV;
        public static readonly Guid BilanzgewinnVerlustPassiv = WpDefaultDocumentGuid.BilanzgewinnVerlustPassiv;
        public static readonly Guid ErgebnisGewoehnlicheGeschaeftstaetigkeit  = WpDefaultDocumentGuid.ErgebnisGewoehnlicheGeschaeftstaetigkeit ;
        public static readonly Guid ErgebnisNachSteuern = WpDefaultDocumentGuid.ErgebnisNachSteuern;
        public static readonly Guid GesamteEigeneLeistungen  = WpDefaultDocumentGuid.GesamteEigeneLeistungen ;
        public static readonly Guid JahresueberschussFehlbetragGuV  = WpDefaultDocumentGuid.JahresueberschussFehlbetragGuV ;
        public static readonly Guid JahresueberschussFehlbetragPassiv  = WpDefaultDocumentGuid.JahresueberschussFehlbetragPassiv ;
        public static readonly Guid NichtDurchEigenkapitalGedeckterFehlbetragAktiv  = WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragAktiv ;
        public static readonly Guid NichtDurchEigenkapitalGedeckterFehlbetragPassiv  = WpDefaultDocumentGuid.NichtDurchEigenkapitalGedeckterFehlbetragPassiv ;
        public static readonly Guid NichtGedeckterVerlustanteilKomplementaerAktiv = WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKomplementaerAktiv ;
        public static readonly Guid NichtGedeckterVerlustanteilKommanditistAktiv  = WpDefaultDocumentGuid.NichtGedeckterVerlustanteilKommanditistAktiv ;
        public static readonly Guid Rohertrag  = WpDefaultDocumentGuid.Rohertrag ;

        /// <summary>
        /// Returns false for null. Otherwise it returns true only when the value equals one of the
        /// Guid fields collected in AllSumGuids, and the first call builds that list.
        /// </summary>
        public static bool IsCalculated(Guid? id)
        {
            if(id == null)
            {
                return false;
            }
            else
            {
                return AllSumGuids.Contains(id.Value);
            }
        }

        /// <summary>
        /// Unlike the Konzern list, this one is not deduplicated, so two fields with equal values
        /// would both appear; Contains still answers correctly.
        /// </summary>
        public static List<Guid> AllSumGuids
        {
            get
            {
                if(_allSumGuids == null)
                {
                    var allSumGuids = new List<Guid>();
                    // GetFields() without flags returns public instance and static fields, so the
                    // private cache field is never seen; the checks below narrow the result to
                    // static fields of type Guid.
                    var fields = typeof(WpDefaultDocumentSumGuid).GetFields();

                    foreach(var field in fields)
                    {
                        if(field.IsStatic)
                        {
                            if(field.IsPublic)
                            {
                                if(field.FieldType == typeof(Guid))
                                {
                                    // GetValue(null) is valid here because only static fields
                                    // reach this line.
                                    allSumGuids.Add((Guid)field.GetValue(null));
                                }
                            }
                        }
                    }
                    _allSumGuids = allSumGuids;
                }
                return _allSumGuids;
            }
        }
    }
}
