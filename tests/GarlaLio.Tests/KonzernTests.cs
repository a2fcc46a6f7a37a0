using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using GarlaLio.Konzern.Helpers;
using GarlaLio.Konzern.Models;
using Xunit;

namespace GarlaLio.Tests
{
    public class KonzernTests
    {
        // J33: a group page stores its subsidiary selection as a serialized List<Subsidiary>
        // (WpBasicPage.SubsidiariesToHiddenUiElement) and reads it back through SubsidiaryCollection
        // (WpBasicPage.GetSubsidiaries) when it opens again.
        [Fact]
        public void StoredSubsidiarySelectionReadsBack()
        {
            var stored = new List<Subsidiary>
            {
                new Subsidiary { Id = Guid.NewGuid(), Name = "Nord GmbH", Category = Category.Banken, IsChecked = true },
                new Subsidiary { Id = Guid.NewGuid(), Name = "Süd AG", Category = Category.Immos }
            };
            byte[] bytes;
            using (var memoryStream = new MemoryStream())
            {
                new XmlSerializer(stored.GetType()).Serialize(memoryStream, stored);
                bytes = memoryStream.ToArray();
            }

            var read = (SubsidiaryCollection)new XmlSerializer(typeof(SubsidiaryCollection)).Deserialize(new MemoryStream(bytes));

            Assert.Equal(new[] { "Nord GmbH", "Süd AG" }, read.Subsidiaries.Select(s => s.Name));
            Assert.Equal(new[] { true, false }, read.Subsidiaries.Select(s => s.IsChecked));
            Assert.Equal(stored[0].Id, read[0].Id);
            Assert.Equal(Category.Banken, read[0].Category);
        }

        // J33: the subsidiary generator of a group page keeps one blank row to type into at the end,
        // drops blank rows in the middle and gives rows without a category the generator's one.
        [Fact]
        public void SubsidiaryGeneratorKeepsOneTrailingBlankRowInItsCategory()
        {
            var viewModel = new SubsidiaryGeneratorViewModel(Category.Banken);

            viewModel.Subsidiaries = new ObservableCollection<Subsidiary>
            {
                new Subsidiary { Name = "Nord GmbH" },
                new Subsidiary { Name = "" },
                new Subsidiary { Name = "Süd AG", Category = Category.Immos }
            };

            Assert.Equal(new[] { "Nord GmbH", "Süd AG", "" }, viewModel.Subsidiaries.Select(s => s.Name));
            Assert.Equal(new List<Category> { Category.Banken, Category.Immos, Category.Banken }, viewModel.Subsidiaries.Select(s => s.Category).ToList());
        }

        // J33: a selector is refreshed each time its group page loads or "yes" is ticked
        // (SubsidiarySelector.UpdateSelectedValuesOnOpen, KonzernBasicPage.Cb_ValueChanged); the
        // selection is rebuilt from AllSelections, so a second refresh keeps one entry per subsidiary.
        [Fact]
        public void SelectorRefreshKeepsOneEntryPerSelectedSubsidiary()
        {
            var nord = new Subsidiary { Id = Guid.NewGuid(), Name = "Nord GmbH" };
            var viewModel = new SimpleSelectorViewModel
            {
                AllSelections = new List<Subsidiary> { nord, new Subsidiary { Id = Guid.NewGuid(), Name = "Süd AG" } },
                SelectedEntities = new ObservableCollection<Subsidiary> { nord }
            };
            var refresh = typeof(SimpleSelectorViewModel).GetMethod("RefreshCheckableEntities", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

            refresh.Invoke(viewModel, null);
            refresh.Invoke(viewModel, null);

            Assert.Equal(new[] { "Nord GmbH" }, viewModel.SelectedEntities.Select(s => s.Name));
        }
    }
}
