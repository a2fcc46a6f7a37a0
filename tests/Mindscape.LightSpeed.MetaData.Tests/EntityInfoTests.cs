using System;
using System.Collections.Generic;
using System.Linq;
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.MetaData;
using Xunit;

namespace Mindscape.LightSpeed.MetaData.Tests
{
    /// <summary>
    /// These entities declare only private fields. The tests expect EntityInfo to derive property
    /// names from them, for example _orders gives "Orders" and _customerId gives "CustomerId".
    /// </summary>
    public class Customer : Entity<Guid>
    {
        private string _name;
        private readonly EntityCollection<Order> _orders = new EntityCollection<Order>();
    }

    public class Order : Entity<Guid>
    {
        private string _number;
        private Guid _customerId;
        private readonly EntityHolder<Customer> _customer = new EntityHolder<Customer>();
    }

    public class Animal : Entity<Guid>
    {
        private string _name;
    }

    public class Dog : Animal
    {
        private bool _barks;
    }

    public class Cat : Animal
    {
        private bool _purrs;
    }

    public class EntityInfoTests
    {
        /// <summary>
        /// First throws if no field has that property name, so a misspelt name fails the test at
        /// once.
        /// </summary>
        private static FieldInfo Field(Entity entity, string propertyName)
        {
            return entity.EntityInfo().Fields.First(f => f.PropertyName == propertyName);
        }

        [Fact]
        public void EntityInfoListsFieldsAndAssociations_AndFieldInfoReadsAndWritesValues()
        {
            var customer = new Customer { Id = Guid.NewGuid() };
            var order = new Order();
            EntityInfo info = order.EntityInfo();

            // Fields follow declaration order, with Id first as the identity field.
            Assert.Equal(new[] { "Id", "Number", "CustomerId", "Customer" }, info.Fields.Select(f => f.PropertyName));
            Assert.True(info.Fields[0].IsIdentityField);
            AssociationInfo toOne = info.Associations.Single();
            // Seen from Order, the single association is reported as OneToMany with Customer as
            // the parent type and CustomerId as its key.
            Assert.Equal(AssociationType.OneToMany, toOne.AssociationType);
            Assert.Equal(typeof(Customer), toOne.ParentType.EntityType);
            Assert.Equal("CustomerId", toOne.ForeignKeyField.PropertyName);
            Assert.Equal("Orders", toOne.ReverseAssociation.PropertyName);
            Assert.Equal("Orders", customer.EntityInfo().Associations.Single().PropertyName);

            // Writing through FieldInfo must mark the entity dirty.
            Field(order, "Number").SetValue(order, "A-17");
            Assert.Equal("A-17", Field(order, "Number").GetValue(order));
            Assert.True(order.IsDirty);

            // Setting the Customer holder also fills CustomerId from the customer's Id, which is
            // why the customer gets an Id when it is created.
            Field(order, "Customer").SetValue(order, customer);
            Assert.Same(customer, Field(order, "Customer").GetValue(order));
            Assert.Equal(customer.Id, Field(order, "CustomerId").GetValue(order));

            // GetValue returns the live collection: an item added to it is seen by the next
            // GetValue.
            var orders = (ICollection<Order>)Field(customer, "Orders").GetValue(customer);
            orders.Add(order);
            Assert.Same(order, ((ICollection<Order>)Field(customer, "Orders").GetValue(customer)).Single());
        }

        [Fact]
        public void InheritanceHierarchyOfADerivedEntityListsTheRootAndEveryType()
        {
            IList<EntityInfo> hierarchy = new Dog().EntityInfo().InheritanceHierarchy;

            // The root comes first; the other types are sorted by name because their order is not
            // asserted.
            Assert.Equal(typeof(Animal), hierarchy[0].EntityType);
            Assert.Equal(new[] { typeof(Animal), typeof(Cat), typeof(Dog) }, hierarchy.Select(e => e.EntityType).OrderBy(t => t.Name));
        }

        [Fact]
        public void FieldInfoRefusesAnotherEntityTypeAndSettingACollection()
        {
            var customer = new Customer();

            // Reading a field through an entity of another type throws, and so does setting a
            // collection field.
            Assert.Throws<LightSpeedException>(() => Field(new Order(), "Number").GetValue(customer));
            Assert.Throws<LightSpeedException>(() => Field(customer, "Orders").SetValue(customer, new EntityCollection<Order>()));
        }
    }
}
