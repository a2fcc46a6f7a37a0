#region Usings

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using LinqToDB.Mapping;

using GarlaLio.DataAccess.DataModels.Utils;
using System.Xml.Serialization;

#endregion

namespace GarlaLio.DataAccess.DataModels.Utils
{
    /// <summary>
    ///     Represents an abstract entity that implements the <see cref="IEntity" /> interface.
    /// </summary>
    public abstract class Entity : INotifyPropertyChanged,
        IEntity,
        IEquatable<Entity>
    {
        #region Fields

        /// <summary>
        /// Every entity starts out Detached, with a fresh Guid and both timestamps set to local
        /// time at construction.
        /// </summary>
        private EntityState _entityState = EntityState.Detached;
        

        protected DateTime _createdOn = DateTime.Now;

        protected DateTime _updatedOn = DateTime.Now;
        

        protected Guid _id = Guid.NewGuid();

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="Entity" /> class.
        /// </summary>
        protected internal Entity()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Gets or sets the identifier of this entity.
        /// </summary>
        public abstract Guid Id { get; set; }

        /// <summary>
        ///     Gets or sets a bool value to indicate tracking state of this entity.
        /// </summary>
        public bool IsTrackingEnabled { get; set; }

        /// <summary>
        ///     Gets or sets <see cref="EntityState" /> value.
        /// </summary>
        [NotColumn]
        public EntityState EntityState
        {
            get => _entityState;
            set
            {
                if (_entityState == value)
                {
                    return;
                }

                // The arguments are built before the field changes so that they carry the old
                // state alongside the new one.
                var args = new EntityStateChangedEventArgs(_entityState, value);

                _entityState = value;

                // The update stamp is only set while tracking is on, and only for entities that
                // also implement IUpdatedOn.
                if (IsTrackingEnabled)
                {

                    if (this is IUpdatedOn entity)
                    {
                        entity.UpdatedOn = DateTime.Now;
                    }
                }

                // Handlers run after the new state is stored, so reading EntityState inside a
                // handler returns the new value.
                OnEntityStateChanged(args);

                // This assignment repeats the one made before the event and does not overwrite
                // anything a handler set.
                _entityState = value;
            }
        }

        /// <summary>
        ///     Attaches this entity to the given database connection that can provide database interaction and persistence.
        /// </summary>
        /// <param name="connectionString">Name or connection string to be used by database interaction.</param>
        public void Attach(string connectionString)
        {
            ConnectionString = connectionString;
        }

        /// <summary>
        ///     Detaches this entity from database connection.
        /// </summary>
        public void Detach()
        {
            // Detaching sets an empty string, not null, so after Detach the connection string is
            // empty; before any Attach it is null.
            ConnectionString = string.Empty;
        }

        /// <summary>
        ///     Gets current connection string for this entity which is used for database interactions.
        /// </summary>
        [XmlIgnore]
        public string ConnectionString { get; private set; }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        ///     Sets the property and raises the OnPropertyChange method
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value,
            [CallerMemberName] string propertyName = default)
        {
            // Returns false and does nothing when the value is equal under the default comparer
            // for T.
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;

            if (IsTrackingEnabled)
            {
                // An added entity stays Added when its values change, because it is still new
                // rather than modified.
                if (EntityState != EntityState.Added)
                {
                    EntityState = EntityState.Modified;
                }

                // PropertyChanged fires only while tracking is on, but the field is assigned
                // either way.
                OnPropertyChanged(propertyName);
            }

            return true;
        }

        /// <summary>
        ///     Raises the PropertyChanged event
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = default)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IEntity

        public event EventHandler<EntityStateChangedEventArgs> EntityStateChanged;

        /// <summary>
        ///     Raises <see cref="EntityStateChanged" /> event.
        /// </summary>
        /// <param name="e"><see cref="EntityStateChangedEventArgs" /> instance that contains the event data.</param>
        protected virtual void OnEntityStateChanged(EntityStateChangedEventArgs e)
        {
            EntityStateChanged?.Invoke(this, e);
        }

        #endregion

        #region IEquatable

        public bool Equals(Entity other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two distinct instances are equal when they share the same _id, which is consistent
            // with GetHashCode below.
            return _id.Equals(other._id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Instances of different concrete types are never equal here, even if their ids match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals(obj as Entity);
        }

        public override int GetHashCode()
        {
            return _id.GetHashCode();
        }

        public static bool operator ==(Entity left, Entity right)
        {
            // This calls the static object.Equals, which handles null on either side before
            // reaching the override.
            return Equals(left, right);
        }

        public static bool operator !=(Entity left, Entity right)
        {
            return !Equals(left, right);
        }

        #endregion
    }
}
