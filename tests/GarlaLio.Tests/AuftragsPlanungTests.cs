using System;
using System.Collections.Generic;
using System.Linq;
using GarlaLio.Documents.AuftragsPlanung.ViewModel;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM.Trees;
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
    }
}
