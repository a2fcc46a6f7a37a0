using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Interface.Constants;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
using MinoTia.Algorithm;
using Xunit;

namespace GarlaLio.Tests
{
    public class AuftragsPlanungTests
    {
        // The planning page's first tab builds its job tree as WpTreeType.AuftragsPlanung and loads it:
        // the loader must take that tree as the job tree (categories with their work steps), not refuse it.
        [Fact]
        public void ThePlanningTabLoadsItsJobTree()
        {
            var singleton = typeof(Mandant).Assembly.GetType("GarlaLio.WpSingleton", true);
            var instance = singleton.GetProperty("Instance").GetValue(null);
            singleton.GetProperty("CurrentMandant").SetValue(instance, new Mandant());
            var category = new WpDocument { Id = Guid.NewGuid(), Position = 1 };
            var step = new WpDocument { Id = Guid.NewGuid(), ParentWpDocumentId = category.Id, Position = 1 };
            var tree = new WpTree(WpTreeType.AuftragsPlanung, new WpTreeRepository { Documents = new List<WpDocument> { category, step } });

            tree.LoadAuftragsplanungTree();

            var root = tree.Roots.OfType<CategoryViewModel>().First(r => r.Document == category);
            Assert.IsType<JobItemViewModel>(Assert.Single(root.Children));
        }

        // The checklist tab loads its balance-menu tree the same way: the load must switch child updates back on
        // as the job tree's load does, not leave them off.
        [Fact]
        public void TheChecklistTreeSwitchesChildUpdatesBackOnAfterLoading()
        {
            var menu = new WpDocument { Id = Guid.NewGuid(), WpDefaultDocumentId = WpDefaultDocumentGuid.MenuV };
            var category = new WpDocument { Id = Guid.NewGuid(), ParentWpDocumentId = menu.Id, Position = 10 };
            var tree = new WpTree(WpTreeType.AuftragsPlanungMenu, new WpTreeRepository { Documents = new List<WpDocument> { menu, category } });

            tree.LoadAuftragsplanungTree();

            Assert.False(tree.IsUpdateChildrenDisabled);
        }

        // Renumbering a level steps over a tree node that holds no document, as the order check does,
        // instead of failing on it.
        [Fact]
        public void RenumberingALevelStepsOverANodeWithoutDocument()
        {
            var first = new WpDocument { Id = Guid.NewGuid(), WpDefaultDocumentId = Guid.NewGuid(), Position = 0 };
            var second = new WpDocument { Id = Guid.NewGuid(), WpDefaultDocumentId = Guid.NewGuid(), Position = 10 };
            var tree = new WpTree(WpTreeType.AuftragsPlanung, new WpTreeRepository { Documents = new List<WpDocument> { first, second } });
            var level = new List<ITreeItem> { new WpDocTreeItem(tree, null, null), new WpDocTreeItem(tree, null, first), new WpDocTreeItem(tree, null, second) };

            typeof(WpDocTreeItem).GetMethod("UpdatePositions", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { level });

            Assert.Equal(new[] { 10, 20 }, new[] { first.Position, second.Position });
        }
    }
}
