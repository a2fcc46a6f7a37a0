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

        // The entity tables whose rows a year-end owns by a JahresabschlussId column (the per-user recent list aside);
        // withColumn narrows them to those that also map the given column. The program's WPF types do not load here.
        private static List<string> YearEndTables(string withColumn = "JahresabschlussId")
        {
            Type[] types;
            try { types = typeof(Jahresabschluss).Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Func<Type, string, bool> maps = (t, column) => t.GetProperty(column)?.GetCustomAttribute<LinqToDB.Mapping.ColumnAttribute>()?.IsColumn == true;
            return types.Where(t => t.Namespace == typeof(Jahresabschluss).Namespace && t != typeof(Jahresabschluss) && t != typeof(LastOpenedJahresabschluss))
                .Where(t => maps(t, "JahresabschlussId") && maps(t, withColumn))
                .Select(t => t.GetCustomAttribute<LinqToDB.Mapping.TableAttribute>()?.Name)
                .Where(name => name != null)
                .ToList();
        }

        // J16: the target's copy of a year-end (and a deleted client's year-ends) go with every table the entities key
        // by year-end, the rows on its documents before the documents, the year-end last; the id is a parameter.
        [Fact]
        public void YearEndDeleteTakesItsTablesInKeyOrder()
        {
            var sql = (string)typeof(CheckInOut).GetProperty("DeleteJahresabschlussSql", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var statements = sql.Split(';').Select(s => s.Trim()).ToList();
            var order = statements.Select(s => s.Split(' ')[2]).ToList();

            Assert.Equal("Jahresabschluss", order.Last());
            Assert.Empty(YearEndTables().Except(order));
            foreach (var onDocument in YearEndTables("WpDocumentId").Where(t => t != "WpDocuments").Concat(new[] { "WpDocumentValues" }))
                Assert.True(order.IndexOf(onDocument) < order.IndexOf("WpDocuments"), onDocument);
            Assert.All(statements, s => Assert.Contains("JahresabschlussId = @JahresabschlussId", s));
        }
    }
}
