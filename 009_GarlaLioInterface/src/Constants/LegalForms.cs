/*
 * Maps a default working-paper document GUID and a legal-form code to a localized document name,
 * or to null when that pair has no legal-form-specific name. The two-argument overload reads the
 * microBilG setting from RequiredBilGSchemes and forwards it to the three-argument overload. That
 * overload walks an if/else-if chain keyed on the GUID. Inside a branch, the legal-form code picks
 * a target GUID, which goes through WpDefaultDocumentGuid.GeneratedDocumentName and is then looked
 * up via Resources.Laenderdaten.item. The microBilG flag only matters in the last three GUID
 * branches.
 */
using System;

namespace GarlaLio.Interface.Constants
{
    /// <summary>
    /// Helper class for retrieving the appropriate document name depending of legal form and the microBilG schema
    /// </summary>
    public static class LegalForms
    {
        /// <summary>
        /// Identifier for legal form "NotDefined" (Value = 0)
        /// </summary>
        public const int NotDefined = 0;

        /// <summary>
        /// Identifier for legal form "GmbH" (Value = 1)
        /// </summary>
        public const int GmbH = 1;

        /// <summary>
        /// Identifier for legal form "AG" (Value = 2)
        /// </summary>
        public const int AG = 2;

        /// <summary>
        /// Identifier for legal form "GmbH & Co. KG" (Value = 3)
        /// </summary>
        public const int GmbHCoKg = 3;

        /// <summary>
        /// Identifier for legal form "Sonstige" (Value = 4)
        /// </summary>
        public const int Sonstige = 4;

        /// <summary>
        /// Identifier for legal form "AG" (KMoG) (Value = 5)
        /// </summary>
        public const int KmoAg = 5;


        public static string? GetDocumentNameLegalFormSpecific(Guid _wpDefaultDocumentId, int _legalForm)
        {
            // The flag is read from RequiredBilGSchemes.microBilGSchema on every call, and any
            // nonzero value counts as the microBilG schema.
            return GetDocumentNameLegalFormSpecific(_wpDefaultDocumentId, _legalForm, RequiredBilGSchemes.microBilGSchema != 0);
        }

        /// <summary>
        /// GUID branches are tested in order and the first match decides. When the GUID matches but
        /// the legal-form test inside fails, no later branch is tried and the call drops to the
        /// final null return. For example, Konzessionen with Sonstige (4) enters the Konzessionen
        /// branch, fails its test and returns null.
        /// </summary>
        public static string? GetDocumentNameLegalFormSpecific(Guid _wpDefaultDocumentId, int _legalForm, bool _isMicroBilGSchema)
        {
            // This is the only branch with a result for every legal form. NotDefined and
            // any unknown value take the final else branch.
            if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile))
            {
                // AG and KmoAg are excluded from this group, so adding a
                // legal form changes this choice implicitly.
                if (_legalForm == GmbH || _legalForm == GmbHCoKg || _legalForm == Sonstige)
                {
                    // GmbH (1), GmbH & Co. KG (3) and Sonstige (4) all share the Kapitalanteile
                    // name.
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.GezeichnetesKapitalKapitalanteile));
                }
                else if (_legalForm == AG || _legalForm == KmoAg)
                {
                    // Example: legal form 2 (AG) or 5 (KmoAg) returns the Grundkapital name
                    // instead of Kapitalanteile.
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.GezeichnetesKapitalGrundkapital));
                }
                else
                {
                    // Any legal form not matched above lands here, including 0 (NotDefined).
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.GezeichnetesKapitalKommandit));
                }
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.Konzessionen))
            {
                // This set holds KmoAg (5) but not plain AG (2), so AG, Sonstige and NotDefined
                // get null here. The same three-form test repeats in the branches below.
                if (_legalForm == KmoAg || _legalForm == GmbH || _legalForm == GmbHCoKg)
                {
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.AnderesImmaterielleVermoegen));
                }
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.Grundstuecke))
            {
                if (_legalForm == KmoAg || _legalForm == GmbH || _legalForm == GmbHCoKg)
                {
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.GrundstueckeAusgenommenUnbebauteGrundstuecke));
                }
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.AusleihungenBeteiligungsunternehmen))
            {
                if (_legalForm == KmoAg || _legalForm == GmbH || _legalForm == GmbHCoKg)
                {
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.AusleihungenMitBeteiligungsverhaeltnis));
                }
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen))
            {
                if (_legalForm == KmoAg || _legalForm == GmbH || _legalForm == GmbHCoKg)
                {
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.ForderungenMitBeteiligungsverhaeltnis));
                }
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.Kasse))
            {
                if (_legalForm == KmoAg || _legalForm == GmbH || _legalForm == GmbHCoKg)
                {
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.KassenbestandUndGuthabenBeiKreditinstituten));
                }
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.Wechselverbindlichkeiten))
            {
                if (_legalForm == KmoAg || _legalForm == GmbH || _legalForm == GmbHCoKg)
                {
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.VerbindlichkeitenGegenueberKreditinstituten));
                }
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenAktiv) || _wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenPassiv))

            {
                // Both the Aktiv and the Passiv id resolve to the Aktiv document name, whatever
                // the legal form.
                return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.RechnungsAbgrenzungsPostenAktiv));
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen))
            {
                if (_legalForm == KmoAg || _legalForm == GmbH || _legalForm == GmbHCoKg)
                {
                    return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.VerbindlichkeitenAusGeleistetenAnzahlungenBesteht));
                }
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.IngangsetzungsAufwand))
            {
                // Returns the name built from the same id for every legal form, and the
                // Sonderposten branch below does the same.
                return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.IngangsetzungsAufwand));
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.SonderpostenRuecklageanteil))
            {
                return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.SonderpostenRuecklageanteil));
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.SonstigeErtraege) & _isMicroBilGSchema)
            {
                // The remaining three branches join the id test and the microBilG flag with &.
                // This evaluates both operands but gives the same bool result as &&. When the flag
                // is false, a matching id skips its branch and ends at null.
                return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.SonstigeErtraege));
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.SonstigerAufwand) & _isMicroBilGSchema)
            {
                return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.SonstigerAufwand));
            }
            else if (_wpDefaultDocumentId.Equals(WpDefaultDocumentGuid.ErtragsSteuer) & _isMicroBilGSchema)
            {
                return Resources.Laenderdaten.item(WpDefaultDocumentGuid.GeneratedDocumentName(WpDefaultDocumentGuid.ErtragsSteuer));
            }
            // Null means there is no legal-form-specific name: the id is not listed, the
            // legal-form test failed, or the microBilG flag was false. Callers must handle it, as
            // the string? return type signals.
            return null;
        }
    }
}
