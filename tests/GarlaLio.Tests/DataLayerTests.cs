using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LinqToDB;
using GarlaLio.Models;
using GarlaLio.MVVM;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using Xunit;

namespace GarlaLio.Tests
{
    public class DataLayerTests
    {
        // The SQL linq2db builds for a query is read without a server (nothing is sent).
        private static WpSoftDatabase Db() => new WpSoftDatabase("Data Source=127.0.0.1;Initial Catalog=wpsoft;Connect Timeout=1");

        // A log row's year-end joins on the year-end's key; the association named a member Jahresabschluss has
        // not, so any query reaching it threw "Association key 'JahresabschlussId' not found".
        [Fact]
        public void LogRowJoinsItsYearEndByKey()
        {
            using (var db = Db())
            {
                var sql = db.Loggings.Select(l => l.Jahresabschluss.Stichtag).ToSqlQuery().Sql;

                Assert.Contains("[l].[JahresabschlussId] = [a_Jahresabschluss].[JahresabschlussId]", sql);
            }
        }

        // J28/J25: a tree's save writes each document by its state unless the database already holds it as an
        // attached entity; it skipped every document stored in the table, so an edited (Modified) one was never
        // written. Without a server the write fails inside WpSoftDatabase.Save, the table lookup failed before it.
        [Fact]
        public void TreeSaveWritesEditedDocument()
        {
            var document = new WpDocument { Id = Guid.NewGuid(), EntityState = EntityState.Modified };
            var repository = new WpTreeRepository { Documents = new List<WpDocument> { document } };

            using (var db = Db())
            {
                var error = Record.Exception(() => repository.Save(db));

                Assert.NotNull(error);
                Assert.Equal("Void Save[T](T)", error.Message);
            }
        }

        // J29: the non-reconciled bookings page edits a stored booking through its line and saves it with
        // WpSoftDatabase.Save, which writes only Modified rows; a booking's setters never marked it Modified, so
        // the edit was skipped.
        [Fact]
        public void EditedStoredBookingIsModified()
        {
            var record = new AccountingRecord { Description = "Miete" };
            record.EntityState = EntityState.Unchanged;
            record.IsTrackingEnabled = true;

            record.Description = "Miete Mai";

            Assert.Equal(EntityState.Modified, record.EntityState);
        }

        // J29: a booking line added on the non-reconciled bookings page makes its record with
        // new AccountingRecord(false), and the page saves it with WpSoftDatabase.Save; the record was never marked
        // New, so Save skipped it. Without a server the insert fails when it opens its connection.
        [Fact]
        public void NewBookingLineIsInserted()
        {
            using (var db = Db())
            {
                var record = new AccountingRecord(false) { Description = "Umbuchung", SourceAccountId = Guid.NewGuid() };

                var error = Record.Exception(() => db.ProcessSave(record));

                Assert.NotNull(error);
                Assert.Contains("WpSoftDatabase.Insert", error.StackTrace);
            }
        }

        // J24: the company page writes the client's name and address into the loaded client and saves it with
        // SaveChanges, which writes only Modified rows; the client's setters never marked it Modified.
        [Fact]
        public void EditedClientIsModified()
        {
            var mandant = new Mandant { MandantName = "Muster" };
            mandant.EntityState = EntityState.Unchanged;
            mandant.IsTrackingEnabled = true;

            mandant.MandantName = "Muster AG";

            Assert.Equal(EntityState.Modified, mandant.EntityState);
        }

        // A loaded document tree keeps its top-level documents, so GetRoots and PopulateTree start from them;
        // the step after each load dropped every document without a parent.
        [Fact]
        public void LoadedDocumentTreeKeepsItsRoots()
        {
            var root = new WpDocument { Id = Guid.NewGuid() };
            var child = new WpDocument { Id = Guid.NewGuid(), ParentWpDocumentId = root.Id };
            var tree = new WpDocumentsTree { Documents = new List<WpDocument> { root, child } };

            typeof(WpDocumentsTree).GetMethod("ConstructTreeNodePath", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, null);

            Assert.Same(root, Assert.Single(tree.GetRoots()));
        }
    }
}
