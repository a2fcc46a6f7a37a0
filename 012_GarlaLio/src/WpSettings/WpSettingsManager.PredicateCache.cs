/*
 * Groups stateless yes/no tests used by the settings manager. Two tests look at a radio check
 * box's element name. The rest check whether a WpDocument's default-document id equals one
 * specific constant from WpDefaultDocumentGuid. Callers reach the tests through the shared
 * Instance. No method reads or writes a field, so the tests can be called in any order and in any
 * combination, and the same input always gives the same answer.
 */
using MinoTia;
using GarlaLio.Interface;
using GarlaLio.Models.Entities;
using GarlaLio.Interface.Constants;


namespace GarlaLio.WpSettings
{
    public partial class WpSettingsManager
    {
        internal sealed partial class PredicateCache
        {
            /// <summary>
            /// The single shared instance, built once when the type is first used. It holds no
            /// fields, so there is nothing in it for one caller to change under another.
            /// </summary>
            public static readonly PredicateCache Instance = new PredicateCache();

            /// <summary>
            /// Reads the check box's name through Holders.FrameworkElementName and compares it with
            /// a string from Holders.StringPool. The answer is true only when the comparison result
            /// equals a second integer taken from embedded data. The test therefore does not simply
            /// look for a zero result from the compare.
            /// </summary>
            internal bool HasFirstDisplayOption(SynRadioCheckBox checkBox)
            {
                // The third argument is a bool made by testing whether an embedded integer is
                // non-zero. Both embedded integers are read again on every call and are not kept
                // in this class.
                return Holders.StringCompare.Compare(Holders.FrameworkElementName.Get(checkBox), Holders.StringPool.GetString2(32778), Holders.EmbeddedData.GetInt(120632) != 0) == Holders.EmbeddedData.GetInt(120636);
            }

            /// <summary>
            /// Same shape as HasFirstDisplayOption, but it compares against a different pooled
            /// string. It also uses its own pair of embedded integers, so changing one check box
            /// test leaves the other untouched.
            /// </summary>
            internal bool HasSecondDisplayOption(SynRadioCheckBox checkBox)
            {
                // As above, the compare result is matched against an embedded integer, not against
                // zero or a fixed literal.
                return Holders.StringCompare.Compare(Holders.FrameworkElementName.Get(checkBox), Holders.StringPool.GetString2(331224), Holders.EmbeddedData.GetInt(120640) != 0) == Holders.EmbeddedData.GetInt(120644);
            }

            /// <summary>
            /// Every document test in this class is a single equality check of WpDefaultDocumentId
            /// against one constant. Passing a null document throws NullReferenceException when the
            /// property is read.
            /// </summary>
            internal bool IsBilanzDocument(WpDocument document)
            {
                // Only the default id matters. Title, content or any other property of the
                // document has no effect on the result.
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulBilanz;
            }

            internal bool IsGuVDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulGuV;
            }

            internal bool IsAnlagenspiegelDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulAnlagenspiegel;
            }

            internal bool IsAnhangDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulAnhang;
            }

            /// <summary>
            /// The method name writes Erlaeuterungs while the constant it uses is spelt
            /// ZahlenmodulErläuterungsteilDeckblatt. A rename on one side has to be matched by hand
            /// on the other.
            /// </summary>
            internal bool IsErlaeuterungsDeckblattDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilDeckblatt;
            }

            /// <summary>
            /// Like the other tests, this matches exactly one constant. A document with any other
            /// default id returns false here.
            /// </summary>
            internal bool IsHauptteilDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulHauptteil;
            }

            /// <summary>
            /// This and the Passiva and GuV variants below use three separate Erläuterungsteil
            /// constants, one per method.
            /// </summary>
            internal bool IsErlaeuterungsAktivaDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilAktiva;
            }

            internal bool IsErlaeuterungsPassivaDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilPassiva;
            }

            internal bool IsErlaeuterungsGuVDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErläuterungsteilGuV;
            }

            /// <summary>
            /// The Vermoegenslage, Ertragslage and Finanzlage tests each compare against their own
            /// constant, named with a capital L.
            /// </summary>
            internal bool IsVermoegenslageDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulVermoegensLage;
            }

            internal bool IsErtragslageDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulErtragsLage;
            }

            internal bool IsFinanzlageDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulFinanzLage;
            }

            internal bool IsBestaetigungsvermerkDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulBestaetigungsvermerk;
            }

            internal bool IsLageberichtDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulLagebericht;
            }

            internal bool IsGesellschaftsrechtlicheVerhaeltnisseDocument(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulGesellschaftsrechtlicheVerhaeltnisse;
            }

            /// <summary>
            /// Compares against ZahlenmodulPruefungHGrG53. As elsewhere, the method only reads the
            /// id.
            /// </summary>
            internal bool IsPruefungHGrG53Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulPruefungHGrG53;
            }

            /// <summary>
            /// The tests for user-defined reports 1 to 11 differ only in which numbered constant
            /// they compare with. Report n uses ZahlenmodulUserDefinedReportn.
            /// </summary>
            internal bool IsUserDefinedReport1Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport1;
            }

            internal bool IsUserDefinedReport2Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport2;
            }

            internal bool IsUserDefinedReport3Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport3;
            }

            internal bool IsUserDefinedReport4Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport4;
            }

            internal bool IsUserDefinedReport5Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport5;
            }

            internal bool IsUserDefinedReport6Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport6;
            }

            internal bool IsUserDefinedReport7Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport7;
            }

            internal bool IsUserDefinedReport8Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport8;
            }

            internal bool IsUserDefinedReport9Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport9;
            }

            internal bool IsUserDefinedReport10Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport10;
            }

            internal bool IsUserDefinedReport11Document(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport11;
            }

            /// <summary>
            /// From report 12 on, the methods are named IsUserReportNAllowed. They still perform
            /// the same id comparison as the tests above and consult no permission or setting. For
            /// report 12, a document returns true only when its default id is
            /// ZahlenmodulUserDefinedReport12.
            /// </summary>
            internal bool IsUserReport12Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport12;
            }

            internal bool IsUserReport13Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport13;
            }

            internal bool IsUserReport14Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport14;
            }

            internal bool IsUserReport15Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport15;
            }

            /// <summary>
            /// Same comparison pattern, against ZahlenmodulUserDefinedReport16.
            /// </summary>
            internal bool IsUserReport16Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport16;
            }

            internal bool IsUserReport17Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport17;
            }

            internal bool IsUserReport18Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport18;
            }

            internal bool IsUserReport19Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport19;
            }

            /// <summary>
            /// Report 20 is the last numbered user report tested here. Any further number needs its
            /// own method and constant.
            /// </summary>
            internal bool IsUserReport20Allowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulUserDefinedReport20;
            }

            /// <summary>
            /// The method is named in English but compares against ZahlenmodulWesentlicheVertraege.
            /// Callers have to look at this body to see which constant the name refers to.
            /// </summary>
            internal bool IsEssentialContractsAllowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulWesentlicheVertraege;
            }

            /// <summary>
            /// The final test compares against ZahlenmodulAllgemeineAuftragsbedingungen. Like every
            /// other document test in this class, it returns false for any other default id.
            /// </summary>
            internal bool IsGeneralOrderTermsAllowed(WpDocument document)
            {
                return document.WpDefaultDocumentId == WpDefaultDocumentGuid.ZahlenmodulAllgemeineAuftragsbedingungen;
            }
        }
    }
}
