/*
 * Adds one lookup method per entity table, so callers can fetch a single row with table.Find(key)
 * and get the row or nothing, without writing the query each time. Each method filters its table
 * by key with FirstOrDefault, which LinqToDB turns into a query asking the database for at most
 * one matching row. The C# compiler picks the overload from the element type of the ITable the
 * call is made on. All methods match on Id with a Guid except the DBVersion one, which matches on
 * Version with an Int64. None of the methods share state or depend on call order.
 */
using LinqToDB;
using System;
using System.Linq;
using GarlaLio.Models.Entities;

namespace GarlaLio.Models
{
    /// <summary>
    /// The class is static and holds only extension methods, which C# requires of classes that
    /// declare them.
    /// </summary>
    public static class TableExtensions
    {
        /// <summary>
        /// The filter runs in the database, not in memory, so each call runs one query. If no
        /// Account has this Id, the result is the default value, which is null for a reference
        /// type, so callers must check it before use.
        /// </summary>
        public static Account Find(this ITable<Account> table, Guid id)
        {
            // FirstOrDefault sets no ordering. If Id is not unique, which row comes back depends
            // on the database.
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static AccountingRecord Find(this ITable<AccountingRecord> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static AccountingRecordTarget Find(this ITable<AccountingRecordTarget> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static AccountToWpDocumentAssignment Find(this ITable<AccountToWpDocumentAssignment> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// The parameter name differs from the others, but the match is the same: the given Guid is
        /// compared with Id.
        /// </summary>
        public static AnsprechpartnerMitglied Find(this ITable<AnsprechpartnerMitglied> table, Guid ansprechpartnerMitgliedId)
        {
            return table.FirstOrDefault(x => x.Id == ansprechpartnerMitgliedId);
        }

        public static Attachment Find(this ITable<Attachment> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// The parameter is named attachmentId, yet it is compared with the AttachmentsData row's
        /// own Id, so callers pass that row's key.
        /// </summary>
        public static AttachmentsData Find(this ITable<AttachmentsData> table, Guid attachmentId)
        {
            return table.FirstOrDefault(x => x.Id == attachmentId);
        }

        public static AuditStrategyItem Find(this ITable<AuditStrategyItem> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static CalculatedValue Find(this ITable<CalculatedValue> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static DbInfo Find(this ITable<DbInfo> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// This is the one overload keyed by a number. For example, Find(5) returns the first row
        /// whose Version equals 5, or the default value when none does.
        /// </summary>
        public static DBVersion Find(this ITable<DBVersion> table, Int64 version)
        {
            return table.FirstOrDefault(x => x.Version == version);
        }

        public static DocumentSession Find(this ITable<DocumentSession> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static DocumentVersion Find(this ITable<DocumentVersion> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// The lookup is the same as the others. A caller that needs the row should check the
        /// result before reading its fields.
        /// </summary>
        public static Jahresabschluss Find(this ITable<Jahresabschluss> table, Guid jahresabschlussId)
        {
            return table.FirstOrDefault(x => x.Id == jahresabschlussId);
        }

        public static JapAttachment Find(this ITable<JapAttachment> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// The match is on the row's Id. Nothing here links it to the Id of a Jahresabschluss.
        /// </summary>
        public static LastOpenedJahresabschluss Find(this ITable<LastOpenedJahresabschluss> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static Logging Find(this ITable<Logging> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static Mandant Find(this ITable<Mandant> table, Guid mandantId)
        {
            return table.FirstOrDefault(x => x.Id == mandantId);
        }

        public static MoveableItemInfo Find(this ITable<MoveableItemInfo> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static Note Find(this ITable<Note> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static PruefungsTeamMitglied Find(this ITable<PruefungsTeamMitglied> table, Guid pruefungsTeamMitgliedId)
        {
            return table.FirstOrDefault(x => x.Id == pruefungsTeamMitgliedId);
        }

        public static RessourceItem Find(this ITable<RessourceItem> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static TemplateConfig Find(this ITable<TemplateConfig> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static TemplateData Find(this ITable<TemplateData> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static TimeManagementItem Find(this ITable<TimeManagementItem> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static WpDefaultDocument Find(this ITable<WpDefaultDocument> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static WpDefaultFolder Find(this ITable<WpDefaultFolder> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Each document-related table gets its own overload, because an extension method must name
        /// its exact element type.
        /// </summary>
        public static WpDocument Find(this ITable<WpDocument> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static WpExcelCell Find(this ITable<WpExcelCell> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static WpExcelGrid Find(this ITable<WpExcelGrid> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static WpFolder Find(this ITable<WpFolder> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        public static WpFormalfeld Find(this ITable<WpFormalfeld> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// The pattern is the same as every other Guid overload: compare with Id and take the first
        /// match or the default.
        /// </summary>
        public static WpSetting Find(this ITable<WpSetting> table, Guid id)
        {
            return table.FirstOrDefault(x => x.Id == id);
        }
    }
}
