/*
 * Migration that runs the placeholder rewrite of RenameBeteiligungen again with the same strings.
 * Two UPDATE statements on WpFile, first for the Forderungen tag and then for the
 * Verbindlichkeiten tag, call SQL REPLACE on Title, Description and EditDescription. Each replaces
 * the underscore after the document id with an A. Converted tags no longer match the old pattern,
 * so this pass changes only texts that still carry the old form when it runs.
 */
using GarlaLio.Interface.Constants;
using GarlaLio.Models.MigrationManagement;

namespace GarlaLio.Models.Migrations
{
    [MigrationAttribute(20211215093900)]
    public class RenameBeteiligungen2 : Migration
    {
        public RenameBeteiligungen2() : base()
        {

        }

        /// <summary>
        /// No WHERE clause filters the rows, so each row is visited, yet texts lacking the old tag
        /// and NULL columns come back unchanged.
        /// </summary>
        public override void Migrate(WpSoftDatabase db)
        {

            //Forderungen an Beteiligungsunternehmen
            string oldStartForderungenBeteiligungsunternehmen = "<#BauLists.0.findNestedListElement_p_1: AccountType|Balance|";
            // Old suffix after the document id; its replacement on the next line differs only in
            // the first character.
            string affectedPlaceholderPart = "_Forderungen_Unternehmen_Bil";
            string newForderungenBeteiligungsunternehmenPlaceholderPart = "AForderungen_Unternehmen_Bil";
            string oldEndForderungenBeteiligungsunternehmen = @"></#BauLists.0.findNestedListElement_p_1>";
            string newStartForderungenBeteiligungsunternehmen = @"<#BauLists.0.findNestedListElement_p_1: AccountType|Balance|";


            // With document id G, the search text is the opening tag + G +
            // "_Forderungen_Unternehmen_Bil" + "></#BauLists.0.findNestedListElement_p_1>". The
            // replacement keeps both ends and the id but uses "AForderungen_Unternehmen_Bil" in
            // the middle.
            string affectedPlaceholderWithheadingForderungenBeteiligungsunternehmen = oldStartForderungenBeteiligungsunternehmen + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + affectedPlaceholderPart + oldEndForderungenBeteiligungsunternehmen;
            // The strings are spliced into the SQL between single quotes, so they must not contain
            // one. REPLACE rewrites every occurrence in a column, not only the first.
            db.Execute("UPDATE [WpFile] SET " +
                        "[WpFile].[Title] = replace([WpFile].[Title], '" + affectedPlaceholderWithheadingForderungenBeteiligungsunternehmen + "', '" + newStartForderungenBeteiligungsunternehmen + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + newForderungenBeteiligungsunternehmenPlaceholderPart + oldEndForderungenBeteiligungsunternehmen + "'), " +
                        "[WpFile].[Description] = replace([WpFile].[Description], '" + affectedPlaceholderWithheadingForderungenBeteiligungsunternehmen + "', '" + newStartForderungenBeteiligungsunternehmen + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + newForderungenBeteiligungsunternehmenPlaceholderPart + oldEndForderungenBeteiligungsunternehmen + "'), " +
                        "[WpFile].[EditDescription] = replace([WpFile].[EditDescription], '" + affectedPlaceholderWithheadingForderungenBeteiligungsunternehmen + "', '" + newStartForderungenBeteiligungsunternehmen + WpDefaultDocumentGuid.ForderungenBeteiligungsunternehmen + newForderungenBeteiligungsunternehmenPlaceholderPart + oldEndForderungenBeteiligungsunternehmen + "')");

            string oldStartVerbindlichkeitenBeteiligungsunternehmen = "<#BauLists.0.findNestedListElement_p_1: AccountType|Balance|";
            // Same as the old start, so the opening tag keeps the dotted form of the closing tag.
            string newStartVerbindlichkeitenBeteiligungsunternehmen = @"<#BauLists.0.findNestedListElement_p_1: AccountType|Balance|";
            string affectedPlaceholderPartVerbindlichkeitenBeteiligungsunternehmen = "_Verbindlichkeiten_Unternehmen_Bil";
            string newVerbindlichkeitenBeteiligungsunternehmenPlaceholderPart = "AVerbindlichkeiten_Unternehmen_Bil";
            string oldEndVerbindlichkeitenBeteiligungsunternehmen = @"></#BauLists.0.findNestedListElement_p_1>";


            // Search text for the Verbindlichkeiten tag, assembled like the Forderungen one from
            // the opening tag, document id, suffix and closing tag.
            string affectedPlaceholderWithheadingVerbindlichkeitenBeteiligungsunternehmen = oldStartVerbindlichkeitenBeteiligungsunternehmen + WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen + affectedPlaceholderPartVerbindlichkeitenBeteiligungsunternehmen + oldEndVerbindlichkeitenBeteiligungsunternehmen;
            // Runs after the Forderungen statement as a separate command on the same three
            // columns.
            db.Execute("UPDATE [WpFile] SET " +
                        "[WpFile].[Title] = replace([WpFile].[Title], '" + affectedPlaceholderWithheadingVerbindlichkeitenBeteiligungsunternehmen + "', '" + newStartVerbindlichkeitenBeteiligungsunternehmen + WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen + newVerbindlichkeitenBeteiligungsunternehmenPlaceholderPart + oldEndVerbindlichkeitenBeteiligungsunternehmen + "'), " +
                        "[WpFile].[Description] = replace([WpFile].[Description], '" + affectedPlaceholderWithheadingVerbindlichkeitenBeteiligungsunternehmen + "', '" + newStartVerbindlichkeitenBeteiligungsunternehmen + WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen + newVerbindlichkeitenBeteiligungsunternehmenPlaceholderPart + oldEndVerbindlichkeitenBeteiligungsunternehmen + "'), " +
                        "[WpFile].[EditDescription] = replace([WpFile].[EditDescription], '" + affectedPlaceholderWithheadingVerbindlichkeitenBeteiligungsunternehmen + "', '" + newStartVerbindlichkeitenBeteiligungsunternehmen + WpDefaultDocumentGuid.VerbindlichkeitenBeteiligungsunternehmen + newVerbindlichkeitenBeteiligungsunternehmenPlaceholderPart + oldEndVerbindlichkeitenBeteiligungsunternehmen + "')");
        }
    }
}
