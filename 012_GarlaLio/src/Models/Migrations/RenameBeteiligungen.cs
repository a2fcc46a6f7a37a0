/*
 * Migration that rewrites two placeholder tags in every WpFile row. It handles the Forderungen tag
 * and then the Verbindlichkeiten tag of Beteiligungsunternehmen. For each it builds the old tag
 * text and a new one, then runs one UPDATE that applies SQL REPLACE to Title, Description and
 * EditDescription. Old and new tags share the same opening text, closing text and document id;
 * only the part after the id changes, from a leading underscore to a leading A. The two statements
 * are independent and run in order on the same db.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20211214142400)]
    public class RenameBeteiligungen : Migration
    {
        public RenameBeteiligungen() : base()
        {

        }

        /// <summary>
        /// There is no WHERE clause, so every row is visited, but REPLACE leaves texts without the
        /// tag as they were, and NULL columns stay NULL.
        /// </summary>
        public override void Migrate(WpSoftDatabase db)
        {
            //Forderungen an Beteiligungsunternehmen
            string oldStartForderungenBeteiligungsunternehmen = "<#BauLists.0.findNestedListElement_p_1: AccountType|Balance|";
            // Suffix after the document id in the old tag; the new suffix on the next line swaps
            // its underscore for an A.
            string affectedPlaceholderPart = "_Forderungen_Unternehmen_Bil";
            string newForderungenBeteiligungsunternehmenPlaceholderPart = "AForderungen_Unternehmen_Bil";
            string oldEndForderungenBeteiligungsunternehmen = @"></#BauLists.0.findNestedListElement_p_1>";
            string newStartForderungenBeteiligungsunternehmen = @"<#BauLists.0.findNestedListElement_p_1: AccountType|Balance|";


            // With document id G, the old tag is the opening text + G +
            // "_Forderungen_Unternehmen_Bil" + the closing text, and it becomes the opening text +
            // G + "AForderungen_Unternehmen_Bil" + the closing text.
            string affectedPlaceholderWithheadingForderungenBeteiligungsunternehmen = oldStartForderungenBeteiligungsunternehmen + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + affectedPlaceholderPart + oldEndForderungenBeteiligungsunternehmen;
            // Every piece is inlined between single quotes, so none of them may contain a quote
            // character. The new tag does not contain the old one, so running the statement again
            // changes nothing that was already converted.
            db.Execute("UPDATE [WpFile] SET " +
                        "[WpFile].[Title] = replace([WpFile].[Title], '" + affectedPlaceholderWithheadingForderungenBeteiligungsunternehmen + "', '" + newStartForderungenBeteiligungsunternehmen + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + newForderungenBeteiligungsunternehmenPlaceholderPart + oldEndForderungenBeteiligungsunternehmen  + "'), " +
                        "[WpFile].[Description] = replace([WpFile].[Description], '" + affectedPlaceholderWithheadingForderungenBeteiligungsunternehmen + "', '" + newStartForderungenBeteiligungsunternehmen + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + newForderungenBeteiligungsunternehmenPlaceholderPart + oldEndForderungenBeteiligungsunternehmen  + "'), " +
                        "[WpFile].[EditDescription] = replace([WpFile].[EditDescription], '" + affectedPlaceholderWithheadingForderungenBeteiligungsunternehmen + "', '" + newStartForderungenBeteiligungsunternehmen + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + newForderungenBeteiligungsunternehmenPlaceholderPart + oldEndForderungenBeteiligungsunternehmen  + "')");

            string oldStartVerbindlichkeitenBeteiligungsunternehmen = "<#BauLists.0.findNestedListElement_p_1: AccountType|Balance|";
            // As in the receivables case, the opening tag keeps its dotted "BauLists.0." form,
            // matching the closing tag below.
            string newStartVerbindlichkeitenBeteiligungsunternehmen = @"<#BauLists.0.findNestedListElement_p_1: AccountType|Balance|";
            string affectedPlaceholderPartVerbindlichkeitenBeteiligungsunternehmen = "_Verbindlichkeiten_Unternehmen_Bil";
            string newVerbindlichkeitenBeteiligungsunternehmenPlaceholderPart = "AVerbindlichkeiten_Unternehmen_Bil";
            string oldEndVerbindlichkeitenBeteiligungsunternehmen = @"></#BauLists.0.findNestedListElement_p_1>";


            // Built the same way as the Forderungen tag, but with the Verbindlichkeiten document
            // id and suffix.
            string affectedPlaceholderWithheadingVerbindlichkeitenBeteiligungsunternehmen = oldStartVerbindlichkeitenBeteiligungsunternehmen + WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen + affectedPlaceholderPartVerbindlichkeitenBeteiligungsunternehmen + oldEndVerbindlichkeitenBeteiligungsunternehmen;
            // Uses the same three-column REPLACE as above, so a text holding both tags has both of
            // them rewritten across the two statements.
            db.Execute("UPDATE [WpFile] SET " +
                        "[WpFile].[Title] = replace([WpFile].[Title], '" + affectedPlaceholderWithheadingVerbindlichkeitenBeteiligungsunternehmen + "', '" + newStartVerbindlichkeitenBeteiligungsunternehmen + WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen + newVerbindlichkeitenBeteiligungsunternehmenPlaceholderPart + oldEndVerbindlichkeitenBeteiligungsunternehmen + "'), " +
                        "[WpFile].[Description] = replace([WpFile].[Description], '" + affectedPlaceholderWithheadingVerbindlichkeitenBeteiligungsunternehmen + "', '" + newStartVerbindlichkeitenBeteiligungsunternehmen + WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen + newVerbindlichkeitenBeteiligungsunternehmenPlaceholderPart + oldEndVerbindlichkeitenBeteiligungsunternehmen + "'), " +
                        "[WpFile].[EditDescription] = replace([WpFile].[EditDescription], '" + affectedPlaceholderWithheadingVerbindlichkeitenBeteiligungsunternehmen + "', '" + newStartVerbindlichkeitenBeteiligungsunternehmen + WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen + newVerbindlichkeitenBeteiligungsunternehmenPlaceholderPart + oldEndVerbindlichkeitenBeteiligungsunternehmen + "')");
        }
    }
}
