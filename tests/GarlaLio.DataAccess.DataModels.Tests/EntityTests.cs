using System;
using System.Collections.Generic;
using GarlaLio.DataAccess.DataModels.Utils;
using Xunit;

namespace GarlaLio.DataAccess.DataModels.Tests
{
    // Shaped like the application's entities: properties go through SetProperty.
    public class TagEntity : Entity, IUpdatedOn
    {
        private string _title;

        public override Guid Id { get => _id; set => SetProperty(ref _id, value); }

        public string Title { get => _title; set => SetProperty(ref _title, value); }

        /// <summary>
        /// Sets the field directly and raises no PropertyChanged, so the first test sees only the
        /// two Title names.
        /// </summary>
        public DateTime UpdatedOn { get => _updatedOn; set => _updatedOn = value; }
    }

    public class EntityTests
    {
        private static List<EntityStateChangedEventArgs> Watch(Entity entity, List<string> properties)
        {
            var changes = new List<EntityStateChangedEventArgs>();
            entity.EntityStateChanged += (s, e) => changes.Add(e);
            entity.PropertyChanged += (s, e) => properties.Add(e.PropertyName);
            return changes;
        }

        [Fact]
        public void TrackedEdit_MovesToModified_RaisesEvents_StampsUpdatedOn()
        {
            var tag = new TagEntity { UpdatedOn = new DateTime(2000, 1, 1) };
            var properties = new List<string>();
            var changes = Watch(tag, properties);
            // Tracking starts after the initializer, so setting UpdatedOn there counts as no edit.
            tag.IsTrackingEnabled = true;

            tag.Title = "Prüfung";
            // The second edit raises PropertyChanged again but no second state change, since the
            // entity is already Modified.
            tag.Title = "Prüfung 2";

            Assert.Equal(EntityState.Modified, tag.EntityState);
            var change = Assert.Single(changes);
            Assert.Equal(EntityState.Detached, change.PreviousState);
            Assert.Equal(EntityState.Modified, change.NewState);
            Assert.Equal(new[] { "Title", "Title" }, properties);
            Assert.True(tag.UpdatedOn > new DateTime(2000, 1, 1));
        }

        [Fact]
        public void TrackedEdit_OfAddedEntity_StaysAdded()
        {
            // EntityState is set before tracking starts, so this assignment raises nothing.
            var tag = new TagEntity { EntityState = EntityState.Added, IsTrackingEnabled = true };
            var changes = Watch(tag, new List<string>());

            tag.Title = "neu";

            Assert.Equal(EntityState.Added, tag.EntityState);
            Assert.Empty(changes);
        }

        [Fact]
        public void UntrackedEdit_ChangesValueOnly()
        {
            var tag = new TagEntity();
            var properties = new List<string>();
            var changes = Watch(tag, properties);

            // With tracking off not even PropertyChanged is raised.
            tag.Title = "ohne Tracking";

            Assert.Equal("ohne Tracking", tag.Title);
            Assert.Equal(EntityState.Detached, tag.EntityState);
            Assert.Empty(changes);
            Assert.Empty(properties);
        }
    }
}
