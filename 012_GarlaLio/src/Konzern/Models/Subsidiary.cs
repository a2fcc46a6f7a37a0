using System;
using System.Runtime.Versioning;
using System.Xml.Serialization;
using GarlaLio.DataAccess.DataModels.Utils;

namespace GarlaLio.Konzern.Models
{
    public partial class Subsidiary : Entity
    {
        #region backing fields

        private string _name = string.Empty;

        private Category _category;
        private bool _isChecked;
        private bool _valid;
        private int _position;

        #endregion

        #region === P R O P E R T I E S ===

        public override Guid Id
        {
            get 
            {
                return _id;
            }
            set
            {
                _id = value; 
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public Category Category
        {
            get
            {
                return _category;
            }
            set
            {
                _category = value;
            }
        }

        /// <summary>
        /// Computed from Category on every read, so it is left out of XML serialization and is not
        /// read back on load.
        /// </summary>
        [XmlIgnore]
        public string CategoryToHeader
        {
            get
            {
                return this.Category.ToHeader();
            }
        }

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
            }
        }

        public bool IsValid
        {
            get
            {
                return _valid;
            }
            set
            {
                _valid = value;
            }
        }

        public int Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }

        /// <summary>
        /// Set by the selector when it preselects this subsidiary (PreSelectAll).
        /// </summary>
        public bool IsDefined { get; set; }

        /// <summary>
        /// A blank row of the generator: no name typed yet.
        /// </summary>
        [XmlIgnore]
        public bool IsEmpty => string.IsNullOrEmpty(Name);

        /// <summary>
        /// Shading and bold mark the generator sets on its rows for display.
        /// </summary>
        [XmlIgnore]
        public int Color { get; set; }

        [XmlIgnore]
        public bool IsBold { get; set; }

        /// <summary>
        /// The text id of an entry that has no Guid of its own (the new-group entry of KonzernBasicPage).
        /// </summary>
        public string IdString { get; set; }

        #endregion

        #region === M E T H O D S ===

        /// <summary>
        /// Builds an identifier from Name and Id, for example "Alpha_" followed by the Guid text.
        /// Throws if Id is empty.
        /// </summary>
        public string ToContextId()
        {
            if (Id == Guid.Empty)
            {
                throw new NullReferenceException(nameof(Id));
            }
            // Name is not checked, so an empty name gives an identifier that starts with the
            // underscore.
            return $"{Name}_{this.Id}";
        }

        #endregion
    }
}
