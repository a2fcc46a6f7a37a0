using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Models.Entities {
    public class CheckableEntity : INotifyPropertyChanged {

        /// <summary>
        /// Constructor for a new checkable entity, grouped by "Doctype"
        /// </summary>
        /// <param name="entity">The entity to be checkable</param>
        /// <param name="labelColumn">(optional) Column of the object name</param>
        public CheckableEntity( Entity entity, string labelColumn ) : this(entity, labelColumn, "Doctype") {
        }

        /// <summary>
        /// Constructor for a new checkable entity
        /// </summary>
        /// <param name="entity">The entity to be checkable</param>
        /// <param name="labelColumn">(optional) Column of the object name</param>
        /// <param name="groupingColumn">(optional) Column for grouping</param>
        public CheckableEntity( Entity entity, string labelColumn, string groupingColumn ) {

            Entity = entity;

            // Label and grouping are read only when the entity's runtime type is named exactly
            // "Document"; for any other type both stay null, and so do Label and Grouping.
            if (Entity.GetType().Name == "Document") {
                //label
                if (!string.IsNullOrWhiteSpace(labelColumn)) {

                    // GetProperty returns null for an unknown or mistyped property name, and the
                    // GetValue call after it then throws a NullReferenceException, so labelColumn
                    // must name a public property of Document.
                    var infoLabel = (Entity.GetType()).GetProperty(labelColumn);
                    LabelOfWord = infoLabel.GetValue(Entity, null);

                }

                //grouping
                if (!string.IsNullOrWhiteSpace(groupingColumn)) {

                    // Same rule for groupingColumn; the two-argument constructor passes "Doctype",
                    // so Document must have a public property with that name.
                    var infoGroup = (Entity.GetType()).GetProperty(groupingColumn);
                    GroupingOfWord = infoGroup.GetValue(entity);
                }
            }
        }
        
        /// <summary>
        /// Kept private so that callers can only create an instance that wraps an entity.
        /// </summary>
        private CheckableEntity() {

        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged( [CallerMemberName] string propertyName = null ) {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private bool _isChecked;

        /// <summary>
        /// The event is raised only when the value actually changes, so setting the same value
        /// again notifies nothing.
        /// </summary>
        public bool IsChecked {

            get { return _isChecked; }
            set {
                if (value != _isChecked) {
                    _isChecked = value;
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null) {
                        handler(this, new PropertyChangedEventArgs("IsChecked"));
                    }
                }
            }
        }

        private bool _isEnabled;
        
        public bool IsEnabled {

            get { return _isEnabled; }
            set {
                if (value != _isEnabled) {
                    _isEnabled = value;
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null) {
                        handler(this, new PropertyChangedEventArgs("IsEnabled"));
                    }
                }
            }
        }

        //Entity
        public Entity Entity { get; }

        /// <summary>
        /// Id of the document
        /// </summary>
        public Guid Value => Entity.Id;

        /// <summary>
        /// Label of the document
        /// </summary>
        public object Label => LabelOfWord;
              
        /// <summary>
        /// Type of the document ("Arbeitspapier", "Anweisung", etc.)
        /// </summary>
        public Type Type => Entity.GetType();

        /// <summary>
        /// Grouping of the document (Doctype)
        /// </summary>
        public object Grouping => GroupingOfWord;

        /// <summary>
        /// Fixed at construction; the label and grouping do not follow later changes to the wrapped
        /// entity.
        /// </summary>
        private readonly object LabelOfWord;

        private readonly object GroupingOfWord;
    }
}
