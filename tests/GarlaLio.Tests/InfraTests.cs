using System;
using System.Collections.Generic;
using GarlaLio.Models.Entities;
using GarlaLio.MVVM;
using Xunit;

namespace GarlaLio.Tests
{
    public class InfraTests
    {
        // The print selection and the document lists build their trees through WpDocumentsTree:
        // roots are the documents without a parent, siblings are ordered by Position, children follow
        // their parent (depth first), order numbers restart under each parent, and a node without
        // loaded children is a leaf.
        [Fact]
        public void DocumentTreeIsBuiltFromParentsInPositionOrder()
        {
            var second = new WpDocument { Id = Guid.NewGuid(), Name = "second", Position = 2 };
            var first = new WpDocument { Id = Guid.NewGuid(), Name = "first", Position = 1 };
            var childB = new WpDocument { Id = Guid.NewGuid(), Name = "childB", Position = 5, ParentWpDocumentId = first.Id };
            var childA = new WpDocument { Id = Guid.NewGuid(), Name = "childA", Position = 3, ParentWpDocumentId = first.Id };
            var tree = new WpDocumentsTree { Documents = new List<WpDocument> { second, childB, first, childA } };

            var built = new List<string>();
            tree.PopulateTree((document, level, orderNr, isLeaf) => built.Add($"{document.Name}:{level}:{orderNr}:{isLeaf}"));

            Assert.Equal(new[] { "first:0:0:False", "childA:1:0:True", "childB:1:1:True", "second:0:1:True" }, built);
            Assert.Equal(new[] { first, childA, childB }, tree.GetTreeNodesWithChilds(first));
        }
    }
}
