/*
 * Picks one document from the manager's Documents collection by looking for known texts inside a
 * suffix string, and falls back to the document held by CurrentDocumentHolder.
 * GetCorrespondingDocument starts from that current document. When the suffix is non-empty, it
 * runs an else-if chain of case-insensitive substring tests against strings taken from StringPool.
 * The first test that succeeds selects one predicate from PredicateCache.Instance, and the method
 * returns the first entry in Documents that the predicate accepts. The method only reads
 * CurrentDocumentHolder, StringPool, PredicateCache and Documents; it assigns nothing outside its
 * own local variable.
 */
using System;
using System.Linq;
using Holders;
using GarlaLio.Models.Entities;

namespace GarlaLio.WpSettings
{
    public partial class WpSettingsManager
    {
        /// <summary>
        /// Returns the current document when _suffix is null, empty, or contains none of the pooled
        /// strings. Otherwise it returns what FirstOrDefault yields for the chosen predicate, which
        /// is the default WpDocument value when no entry matches. A recognised suffix with no
        /// matching document therefore does not fall back to the current document.
        /// </summary>
        public WpDocument GetCorrespondingDocument(string _suffix)
        {
            // Set before any test, so that every path that skips all branches still returns the
            // document CurrentDocumentHolder holds at the moment of the call.
            WpDocument _document = CurrentDocumentHolder.CurrentDocument;

            // Guards the chain: string.IsNullOrEmpty lets a null suffix pass through safely,
            // because calling Contains on a null _suffix would throw a NullReferenceException.
            if (!string.IsNullOrEmpty(_suffix))
            {
                // Matching uses Contains, not equality, so the suffix only has to include the
                // pooled text somewhere; a suffix with extra characters before or after that text
                // still selects this branch. The CurrentCultureIgnoreCase comparison means the
                // result can depend on the culture of the calling thread.
                if (_suffix.Contains(StringPool.GetString2(41484), StringComparison.CurrentCultureIgnoreCase))
                {
                    // FirstOrDefault stops at the first document the predicate accepts. If
                    // Documents holds several such entries, their order in the collection decides
                    // which one is returned.
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsBilanzDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(40748), StringComparison.CurrentCultureIgnoreCase))
                {
                    // Branch order matters here and in every later test. Each check is a substring
                    // test inside an else-if chain, so a suffix that contains the texts of two
                    // branches goes to whichever test comes first, and the later branches are
                    // never evaluated.
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsGuVDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46690), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsAnlagenspiegelDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46719), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsAnhangDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46545), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsErlaeuterungsDeckblattDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46604), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsHauptteilDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46197), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsErlaeuterungsAktivaDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46262), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsErlaeuterungsPassivaDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46329), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsErlaeuterungsGuVDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(28037), StringComparison.CurrentCultureIgnoreCase))
                {
                    // StringPool.GetString2 is called again for each test that is reached. There
                    // are 38 tests, so a suffix that matches only the last one, or matches none,
                    // costs 38 lookups and 38 comparisons before the method returns.
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsVermoegenslageDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(28064), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsErtragslageDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(28087), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsFinanzlageDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46732), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsBestaetigungsvermerkDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46771), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsLageberichtDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46794), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsGesellschaftsrechtlicheVerhaeltnisseDocument);
                }
                else if (_suffix.Contains(StringPool.GetString2(46867), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsPruefungHGrG53Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(46912), StringComparison.CurrentCultureIgnoreCase))
                {
                    // From here on, neighbouring branches differ only in the pooled string index
                    // and the numbered predicate. Any edit has to keep each index paired with its
                    // own predicate, because swapping two indices sends those suffixes to each
                    // other's documents without raising an error.
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport1Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(46949), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport2Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(46986), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport3Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47023), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport4Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47060), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport5Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47097), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport6Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47134), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport7Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47171), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport8Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47208), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport9Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47245), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport10Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47284), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserDefinedReport11Document);
                }
                else if (_suffix.Contains(StringPool.GetString2(47323), StringComparison.CurrentCultureIgnoreCase))
                {
                    // These branches pass predicates named IsUserReport...Allowed instead of
                    // Is...Document. FirstOrDefault uses them exactly like the earlier predicates,
                    // as per-entry filters over Documents, so whatever they test on a document
                    // decides what is returned.
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport12Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47362), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport13Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47401), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport14Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47440), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport15Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47479), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport16Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47518), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport17Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47557), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport18Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47596), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport19Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47635), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsUserReport20Allowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47674), StringComparison.CurrentCultureIgnoreCase))
                {
                    // These are the last two tests. If the suffix contains none of the pooled
                    // strings up to this point, no branch assigns _document, and it keeps the
                    // current document set at the start.
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsEssentialContractsAllowed);
                }
                else if (_suffix.Contains(StringPool.GetString2(47715), StringComparison.CurrentCultureIgnoreCase))
                {
                    _document = this.Documents.FirstOrDefault(PredicateCache.Instance.IsGeneralOrderTermsAllowed);
                }
            }
            // The single exit returns either the starting current document or the result of
            // exactly one FirstOrDefault call, since at most one branch of the chain runs per
            // call.
            return _document;
        }
    }
}
