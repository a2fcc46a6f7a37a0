using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarlaLio.DataTransfer;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class CheckInOutTests
    {
        // J16: a year-end that is still checked out (locked) or only a template copy is not checked in; the
        // transfer reports the refusal and copies nothing.
        [Fact]
        public void CheckInRefusesLockedAndTemplateYearEnds()
        {
            foreach (var jap in new[] { new Jahresabschluss { IsLocked = true }, new Jahresabschluss { IsUsedAsTemplate = true } })
            {
                var reports = new List<TransferStatusEventArgs>();
                var transfer = new CheckInOut();
                transfer.TransferStatusChanged += (s, e) => reports.Add(e);

                Assert.False(transfer.CheckIn(jap));
                Assert.Equal(TransferStatus.Failed, Assert.Single(reports).Status);
            }
        }

        // The entity tables (the year-end's own aside) with their entity's name and their mapped columns. The program's
        // WPF types do not load here.
        private static List<(string Entity, string Table, string[] Columns)> EntityTables()
        {
            Type[] types;
            try { types = typeof(Jahresabschluss).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            return types.Where(t => t.Namespace == typeof(Jahresabschluss).Namespace && t != typeof(Jahresabschluss))
                .Select(t => (t.Name, t.GetCustomAttribute<LinqToDB.Mapping.TableAttribute>()?.Name, t.GetProperties()
                    .SelectMany(p => p.GetCustomAttributes<LinqToDB.Mapping.ColumnAttribute>().Where(c => c.IsColumn).Select(c => c.Name ?? p.Name)).ToArray()))
                .Where(t => t.Item2 != null)
                .ToList();
        }

        // J16: the target's copy of a year-end (and a deleted client's year-ends) go with every table the entities key
        // by year-end, the recent list included, and with every row that refers to those rows by a column named after
        // their entity (WpDocumentId, TargetAccountId, PruefungsTeamMitgliedArchivId, ...), taken by that column, each
        // before the rows it refers to, the year-end last; every alternative of every statement is bound to the year-end
        // by the one parameter.
        [Fact]
        public void YearEndDeleteTakesItsTablesInKeyOrder()
        {
            var sql = (string)typeof(CheckInOut).GetProperty("DeleteJahresabschlussSql", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var statements = sql.Split(';').Select(s => s.Trim()).ToList();
            var order = statements.Select(s => s.Split(' ')[2]).ToList();
            var tables = EntityTables();
            // A column ending in Id refers to the entity whose name it holds, the longest such name (SourceAccountingRecordId
            // to AccountingRecord, not Account).
            var references = tables.SelectMany(child => child.Columns.Where(c => c.EndsWith("Id")).Select(c => (Child: child.Table, Column: c,
                    Parent: tables.Where(p => c.Contains(p.Entity)).OrderByDescending(p => p.Entity.Length).Select(p => p.Table).FirstOrDefault())))
                .Where(r => r.Parent != null && r.Parent != r.Child)
                .ToList();
            var yearKeyed = tables.Where(t => t.Columns.Contains("JahresabschlussId")).Select(t => t.Table).ToList();
            var owned = new HashSet<string>(yearKeyed);
            for (int i = 0; i < tables.Count; i++)
                owned.UnionWith(references.Where(r => owned.Contains(r.Parent)).Select(r => r.Child));

            Assert.Equal("Jahresabschluss", order.Last());
            Assert.Empty(owned.Except(order));
            foreach (var r in references.Where(r => owned.Contains(r.Parent)))
            {
                Assert.True(order.IndexOf(r.Child) < order.IndexOf(r.Parent), r.Child + " before " + r.Parent);
                if (!yearKeyed.Contains(r.Child))
                    Assert.Contains(r.Column, statements[order.IndexOf(r.Child)]);
            }
            Assert.All(statements, s => Assert.All(s.Split(new[] { " or " }, StringSplitOptions.None), alternative => Assert.Contains("JahresabschlussId = @JahresabschlussId", alternative)));
        }

        // J16: a check-out or check-in carries every row that the deletion of the target's copy takes (who has a document
        // open there and the recent list aside), parents first, the deletion's order reversed, each read on the source by
        // the deletion's where-clause; the client archive carries the same tables, each keyed by a column of that clause
        // to the table it selects from, carried before it.
        [Fact]
        public void CheckInOutAndArchiveCarryWhatTheDeletionTakesParentsFirst()
        {
            var sql = (string)typeof(CheckInOut).GetProperty("DeleteJahresabschlussSql", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var deleted = sql.Split(';').Select(s => s.Trim().Substring("delete from ".Length))
                .Where(rows => !rows.StartsWith("DocumentSessions ") && !rows.StartsWith("LastOpenedJahresabschlusses ") && !rows.StartsWith("Jahresabschluss "))
                .Reverse().ToList();
            var copied = (string[])typeof(CheckInOut).GetField("YearCopiedRows", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var copy = typeof(CheckInOut).GetMethod("CopyRowsSql", BindingFlags.NonPublic | BindingFlags.Static);
            var statements = copied.Select(rows => (string)copy.Invoke(null, new object[] { rows, "[src].", "[dst]." })).ToList();

            Assert.Equal(deleted.Count, statements.Count);
            for (int i = 0; i < deleted.Count; i++)
            {
                Assert.StartsWith("insert into [dst]." + deleted[i].Split(' ')[0] + " select * from [src].", statements[i]);
                Assert.Equal(deleted[i], statements[i].Replace("[src].", "").Substring(statements[i].IndexOf(" from ") + " from ".Length));
                Assert.Equal(statements[i].Split(new[] { " from " }, StringSplitOptions.None).Length, statements[i].Split(new[] { " from [src]." }, StringSplitOptions.None).Length);
            }

            var carried = copied.Select(rows => rows.Split(' ')[0]).ToList();
            var keys = (System.Collections.IDictionary)typeof(CheckInOut).GetField("YearRowKeys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            foreach (var rows in copied.Where(rows => !rows.EndsWith(" where JahresabschlussId = @JahresabschlussId")))
            {
                var table = rows.Split(' ')[0];
                var (column, parent) = ((string, string))keys[table];
                Assert.Contains(" " + column + " in (select ", rows);
                var select = rows.Substring(rows.IndexOf(" " + column + " in (select ") + 1);
                Assert.StartsWith(parent + " ", select.Substring(select.IndexOf(" from {0}") + " from {0}".Length));
                Assert.True(carried.IndexOf(parent) < carried.IndexOf(table), parent + " before " + table);
            }
        }
    }
}
