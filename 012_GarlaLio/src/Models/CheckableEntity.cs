/*
 * Wraps an entity for a checkable list. It keeps the entity, a label read once at construction,
 * and IsChecked and IsEnabled flags. The flags raise PropertyChanged only when their value
 * actually changes. The event's add and remove accessors use a lock-free compare-and-swap loop, so
 * subscriptions made on several threads do not overwrite each other.
 */
using Mindscape.LightSpeed;
using Mindscape.LightSpeed.MetaData;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace GarlaLio.Models
{
    public class CheckableEntity : INotifyPropertyChanged
    {
        #region Private Bezeichner

        private PropertyChangedEventHandler _propertyChanged;
        private bool _isChecked;
        private bool _isEnabled;
        private readonly Entity _entity; // reference to underlying entity object
        private readonly object _label;

        #endregion Private Bezeichner

        #region Konstruktoren

        private CheckableEntity()
        {
        }

        /// <summary>
        /// The label is the value of the entity field whose PropertyName equals labelColumn; if no
        /// such field exists, Label stays null. IsEnabled starts as true.
        /// </summary>
        public CheckableEntity(Entity entity, string labelColumn)
        {
            _isEnabled = true;

            _entity = entity;

            var field = _entity.EntityInfo().Fields.FirstOrDefault(x => x.PropertyName == labelColumn); // get property info

            if (_entity != null && field != null) // if there is an entity
            {
                _label = field.GetValue(_entity); // get value
            }
        }

        #endregion Konstruktoren

        #region Öffentliche Ereignisse

        public event PropertyChangedEventHandler PropertyChanged
        {
            // Builds the combined delegate from the handler that was read, and CompareExchange
            // stores it only if the field still holds that handler. If another thread changed the
            // field in between, the loop retries with the newer value. Remove works the same way.
            add
            {
                var originalHandler = this._propertyChanged;
                PropertyChangedEventHandler assumedHandler;
                do
                {
                    assumedHandler = originalHandler;
                    var newHandler = (PropertyChangedEventHandler) Delegate.Combine(assumedHandler, value);
                    originalHandler = Interlocked.CompareExchange(ref _propertyChanged, newHandler, assumedHandler);
                } while (originalHandler != assumedHandler);
            }
            remove
            {
                var originalHandler = this._propertyChanged;
                PropertyChangedEventHandler assumedHandler;
                do
                {
                    assumedHandler = originalHandler;
                    var newHandler = (PropertyChangedEventHandler) Delegate.Remove(assumedHandler, value);
                    originalHandler = Interlocked.CompareExchange(ref _propertyChanged, newHandler, assumedHandler);
                } while (originalHandler != assumedHandler);
            }
        }

        #endregion Öffentliche Ereignisse

        #region Methoden

        /// <summary>
        /// Copies the handler to a local so it cannot become null between the check and the call.
        /// CallerMemberName supplies the name of the calling property. The two setters below raise
        /// the event themselves instead of calling this method.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            var handler = _propertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Methoden

        #region Öffentliche Eigenschaften

        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (value != _isChecked)
                {
                    _isChecked = value;
                    _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsChecked)));
                }
            }
        }

        public bool IsEnabled // Values, which should not be selected are not enabled
        {
            get => _isEnabled;
            set
            {
                if (value != _isEnabled)
                {
                    _isEnabled = value;
                    _propertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsEnabled)));
                }
            }
        }

        public Entity Entity => _entity; // to get entity

        /// <summary>
        /// The unboxing cast throws InvalidCastException if the entity's id is not a Guid.
        /// </summary>
        public Guid Value => (Guid) _entity.Id; // identifies the entity

        public object Label => _label; // label text. e. g. name of entity

        public Type Type => _entity.GetType(); // used for display

        #endregion Öffentliche Eigenschaften
    }
}
