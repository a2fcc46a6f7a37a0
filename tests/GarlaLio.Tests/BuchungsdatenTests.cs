using System;
using System.Collections.Generic;
using GarlaLio.DataAccess.DataModels.Utils;
using GarlaLio.Models.Entities;
using Xunit;

namespace GarlaLio.Tests
{
    public class BuchungsdatenTests
    {
        // Closing the accounting-data dialog asks to save only while its repository is dirty:
        // the loaded accounts count as unchanged until one is edited, and an imported (new)
        // account makes it dirty. Reached by type name, as the repository comes into the build
        // with the dialog.
        [Fact]
        public void RepositoryIsDirtyOnlyAfterAnEditOrAnImport()
        {
            var type = typeof(Account).Assembly.GetType("GarlaLio.MVVM.Trees.WpTreeRepository", true);
            Func<Account, object> load = account =>
            {
                var repository = Activator.CreateInstance(type);
                type.GetProperty("Documents").SetValue(repository, new List<WpDocument>());
                type.GetProperty("AllAccounts").SetValue(repository, new List<Account> { account });
                type.GetProperty("Assignments").SetValue(repository, new List<AccountToWpDocumentAssignment>());
                type.GetMethod("ClearEntityState").Invoke(repository, new object[] { true });
                return repository;
            };
            Func<object, bool> isDirty = repository => (bool)type.GetMethod("IsDirty").Invoke(repository, null);

            var loaded = new Account(4400, "Erlöse", 100, null);
            var edited = load(loaded);
            Assert.False(isDirty(edited));
            loaded.Name = "Umsatzerlöse";
            Assert.True(isDirty(edited));

            var imported = load(new Account(1200, "Bank", 50, null));
            var account = new Account(8400, "Erlöse 19 %", 10, null) { EntityState = EntityState.New };
            Assert.True((bool)type.GetMethod("AddAccount").Invoke(imported, new object[] { account }));
            Assert.False((bool)type.GetMethod("AddAccount").Invoke(imported, new object[] { account }));
            Assert.True(isDirty(imported));
        }
    }
}
